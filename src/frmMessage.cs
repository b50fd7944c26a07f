using System.Windows.Forms;

namespace MuBockn
{
    /// <summary>
    /// 処理中のメッセージを表示するフォーム
    /// </summary>
    public partial class frmMessage : Form
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmMessage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 表示するメッセージを設定する
        /// </summary>
        /// <param name="message">メッセージ</param>
        public void SetMessageString(string message)
        {
            lbMessage.Text = message;
        }
    }
}
