/*
 * Sets up the version dialog, then fills its label with the executing assembly's name and version
 * once the designer controls exist.
 */
using System.Reflection;
using System.Windows.Forms;

namespace MuBockn
{
    /// <summary>
    /// バージョン情報フォーム
    /// </summary>
    public partial class frmVersion : Form
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmVersion()
        {
            InitializeComponent();

            // アセンブリからプログラム名とバージョンを読む
            AssemblyName name = Assembly.GetExecutingAssembly().GetName();
            lbVersion.Text = name.Name + "  Version " + name.Version;
        }
    }
}
