using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using Cylatra.DatabaseUI;

namespace Cylatra.Example
{
	/// <summary>
	/// Does a host program's part: a dialog holding the SqlServer panel, used as a DBConfig, whose
	/// settings are kept in the XML file named on the command line.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			string file = args.Length > 0 ? args[0] : "sqlserver.xml";
			SqlServer panel = new SqlServer();
			DBConfig config = panel;
			if (File.Exists(file))
			{
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(file);
				config.LoadXmlElement(xmlDoc.DocumentElement);
			}

			Form dialog = new Form();
			dialog.Text = "数据库设置";
			dialog.ClientSize = new System.Drawing.Size(345, 245);
			dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
			Button btnOK = new Button();
			btnOK.Text = "确定";
			btnOK.Location = new System.Drawing.Point(176, 214);
			Button btnCancel = new Button();
			btnCancel.Text = "取消";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(258, 214);
			dialog.Controls.Add(panel);
			dialog.Controls.Add(btnOK);
			dialog.Controls.Add(btnCancel);
			dialog.CancelButton = btnCancel;

			btnOK.Click += delegate
			{
				if (!config.ValidateInput())
					return;
				XmlElement element = config.ToXmlElement();
				element.OwnerDocument.AppendChild(element);
				element.OwnerDocument.Save(file);
				Console.WriteLine(config.LinkStr);
				dialog.DialogResult = DialogResult.OK;
			};
			dialog.ShowDialog();
		}
	}
}
