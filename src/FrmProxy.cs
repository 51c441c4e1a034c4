using System.Windows.Forms;
using System.Xml;

namespace telberix
{
	/// <summary>
	/// 代理设置: the proxy settings of IrdexConfig.xml that ClsCommIRdex.loadComm reads, saved
	/// back there.
	/// </summary>
	public class FrmProxy : Form
	{
		private static readonly string[] names = { "isProxy", "proxytype", "ProxyHost", "ProxyPort", "ProxyUserName", "ProxyPassword" };
		private static readonly string[] labels = { "使用代理(true/false)", "代理类型(Socket4/Socket5)", "代理地址", "代理端口", "用户名", "密码" };
		private TextBox[] fields = new TextBox[names.Length];

		public FrmProxy()
		{
			for (int i = 0; i < names.Length; i++)
			{
				Label label = new Label();
				label.SetBounds(10, 12 + i * 28, 160, 20);
				label.Text = labels[i];
				fields[i] = new TextBox();
				fields[i].SetBounds(175, 10 + i * 28, 150, 20);
				this.Controls.Add(label);
				this.Controls.Add(fields[i]);
			}
			fields[5].PasswordChar = '*';
			Button btnOk = new Button();
			btnOk.SetBounds(170, 180, 75, 23);
			btnOk.Text = "确定(&O)";
			btnOk.Click += new System.EventHandler(this.btnOk_Click);
			this.Controls.Add(btnOk);
			this.AcceptButton = btnOk;
			DlgLayout.SetUp(this, "代理设置", 335, 212, "取消(&C)", 250, 180);

			XmlDocument doc = loadConfig();
			for (int i = 0; i < names.Length; i++)
			{
				XmlNodeList nodes = doc.GetElementsByTagName(names[i]);
				if (nodes.Count > 0)
					fields[i].Text = nodes[0].InnerText;
			}
		}

		private static string getConfigFile()
		{
			return GlobalParam.getCurrentDir() + "\\IrdexConfig.xml";
		}

		private static XmlDocument loadConfig()
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(getConfigFile());
			return doc;
		}

		/// <summary>
		/// Writes each field into the first element of its name, adding the element under the
		/// root where the file has none.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			XmlDocument doc = loadConfig();
			for (int i = 0; i < names.Length; i++)
			{
				XmlNodeList nodes = doc.GetElementsByTagName(names[i]);
				XmlNode node = nodes.Count > 0 ? nodes[0] : doc.DocumentElement.AppendChild(doc.CreateElement(names[i]));
				node.InnerText = fields[i].Text.Trim();
			}
			doc.Save(getConfigFile());
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}

	/// <summary>
	/// 申请交换平台帐号: shows the enterprise code and this machine's id to be given when
	/// applying for an exchange account. The password is not shown.
	/// </summary>
	public class FrmApplyAccount : Form
	{
		public FrmApplyAccount(string strCorpCode, string strPassword, string strMachineId)
		{
			TextBox txtInfo = new TextBox();
			txtInfo.Multiline = true;
			txtInfo.ReadOnly = true;
			txtInfo.SetBounds(10, 10, 320, 80);
			txtInfo.Text = "企业代码：" + strCorpCode + "\r\n机器码：" + strMachineId + "\r\n请将以上信息提供给交换平台以申请帐号。";
			this.Controls.Add(txtInfo);
			DlgLayout.SetUp(this, "申请帐号", 340, 130, "关闭(&C)", 255, 98);
		}
	}
}
