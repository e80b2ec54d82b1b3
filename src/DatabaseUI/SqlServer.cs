/*
 * Lets a user enter SQL Server connection settings in a Windows Forms control, check them against
 * the server, and save or restore them as XML. Host, authentication mode, user, password and
 * database are read straight from the controls whenever a connection string is needed, either by
 * filling one of two OLE DB templates or by concatenation in LinkStr. Listing databases connects
 * to master and sets the flag that unlocks database creation. Testing the chosen database sets
 * IsConnected, which ValidateInput requires before it passes. The database name comes from the
 * text box when direct input is checked, otherwise from the selected list entry.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using Cylatra.Database;

namespace Cylatra.DatabaseUI
{
	/// <summary>
	/// The handlers below are attached to their controls in InitializeComponent.
	/// </summary>
	public class SqlServer : System.Windows.Forms.UserControl, DBConfig
	{
		/// <summary>
		/// Set only after a successful database list fetch, and btnCreateNewMssql_Click refuses to
		/// create a database until it is true. Nothing in this class clears it again.
		/// </summary>
		private bool SqlserverIsConnected = false;

		private System.Windows.Forms.Button btnCreateNewMssql;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Button btnTestSqlLinkToDatabase;
		private System.Windows.Forms.Label lblSelectSqlDatabase;
		private System.Windows.Forms.Button btnSqlTestConnect;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.ComboBox cbxSqldatabaseList;
		public System.Windows.Forms.CheckBox ckSqlDirectInput;
		public System.Windows.Forms.Panel panelSqlDatabaseName;
		public System.Windows.Forms.TextBox txtSqlDatabaseName;
		public System.Windows.Forms.TextBox txtSqlPassword;
		public System.Windows.Forms.TextBox txtSqlUser;
		public System.Windows.Forms.RadioButton rdServerIdentify1;
		public System.Windows.Forms.TextBox txtSqlHost;
		public System.Windows.Forms.RadioButton rdServerIdentify2;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Template for Windows authentication: the Replace calls fill its host and database
		/// placeholders, and the user and password replacements find nothing to change here.
		/// </summary>
		private string linkStr1 = @"Provider=SQLOLEDB;Integrated Security=SSPI;Data Source=[数据库路径];Initial Catalog=[数据库];Connect Timeout=15";        
		/// <summary>
		/// Template for SQL Server authentication, with host, user, password and database
		/// placeholders.
		/// </summary>
		private string linkStr2 = @"Provider=SQLOLEDB;Data Source=[数据库路径];User ID=[用户名];Password=[密码];Initial Catalog=[数据库];Connect Timeout=15";
		/// <summary>
		/// Set to true only by a successful test of the chosen database; ValidateInput fails until
		/// then.
		/// </summary>
		public bool IsConnected = false;


		public SqlServer()
		{
			// 该调用是 Windows.Forms 窗体设计器所必需的。
			InitializeComponent();
		}



		/// <summary>
		/// Connects to the master catalog with the current credentials, lists the user databases
		/// into the combo box and marks the server as reachable. The button is disabled with a wait
		/// cursor meanwhile, and re-enabled after the try block whether or not an exception was
		/// caught.
		/// </summary>
		private void btnSqlTestConnect_Click(object sender, System.EventArgs e)
		{

			if (this.txtSqlHost.Text.Length == 0) 
			{  
				MessageBox.Show("数据库服务器不得为空！","错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				this.txtSqlHost.Focus();
				return;
			}
			
			if (this.rdServerIdentify2.Checked && this.txtSqlUser.Text.Length == 0)
			{    
				MessageBox.Show("用户名不得为空！","错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				this.txtSqlUser.Focus();
				return;
			}
			string connStr = "";
			this.btnSqlTestConnect.Cursor = Cursors.WaitCursor;
			this.btnSqlTestConnect.Enabled = false;
			try
			{
				if (rdServerIdentify2.Checked)
				{
					connStr = this.linkStr2;
				}
				else
				{
					connStr = this.linkStr1;
				}
				connStr = connStr.Replace("[数据库路径]", this.txtSqlHost.Text);
				connStr = connStr.Replace("[用户名]", this.txtSqlUser.Text);
				connStr = connStr.Replace("[密码]", this.txtSqlPassword.Text);
				// Uses master because no target database has to be chosen yet, and the catalog
				// list is read from it.
				connStr = connStr.Replace("[数据库]", "master");
				OleDB SqlServerDatabase = new OleDB(connStr);
				SqlServerDatabase.Open();

				if (SqlServerDatabase.Connection.State == ConnectionState.Open)
				{
					string sql = "select name from sysdatabases";
					DataTable dt = SqlServerDatabase.GetDataTable(sql);
					cbxSqldatabaseList.Items.Clear();
					foreach (DataRow dr in dt.Rows)
					{
						string value = dr["name"].ToString();
						// Drops the four system databases so only user databases can be picked.
						if (value != "master" && value != "model" && value != "msdb" && value != "tempdb")
						{
							this.cbxSqldatabaseList.Items.Add(value);
						}
					}
					// Counts all rows, including the filtered system databases, so a server with
					// only system databases still sets the flag while the list stays empty.
					if (dt.Rows.Count > 0)
					{
						this.SqlserverIsConnected = true;
						MessageBox.Show("成功连接到数据库，请选择数据库继续操作", "成功", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						MessageBox.Show("没有查询到可用数据库，如果有请手动填写", "错误", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					dt.Clear();
				}
				else
				{
					this.cbxSqldatabaseList.Items.Clear();
					MessageBox.Show("没能打开与数据库的连接，请检查配置或直接填写数据库", "错误", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch(Exception ex)
			{
				// The message shows the whole connection string, including the password when SQL
				// authentication is used.
				MessageBox.Show("连接到数据库服务器发生以下错误: " + ex.Message+ "\r\n连接语句："+connStr,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			this.btnSqlTestConnect.Cursor = Cursors.Arrow;
			this.btnSqlTestConnect.Enabled = true;

		}

		/// <summary>
		/// Opens a connection to the chosen database and, on success, sets IsConnected and closes
		/// the connection again. Validation runs first (empty host, empty SQL user, then no
		/// database), and each failed check ends the method before the button is disabled.
		/// </summary>
		private void btnTestSqlLinkToDatabase_Click(object sender, System.EventArgs e)
		{
			if (this.txtSqlHost.Text.Length == 0) 
			{  
				MessageBox.Show("数据库服务器不得为空！","错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				this.txtSqlHost.Focus();
				return;
			}

			// Direct input wins over the list; with nothing selected the name is empty, which the
			// check below rejects.
			string database = this.ckSqlDirectInput.Checked ? this.txtSqlDatabaseName.Text : cbxSqldatabaseList.SelectedIndex > -1 ? cbxSqldatabaseList.SelectedItem.ToString() : "";
			if (this.rdServerIdentify2.Checked && this.txtSqlUser.Text == "" ) 
			{ 
				MessageBox.Show("在SQLSERVER用户认证的情况下，用户名不得为空，请填写！","错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				this.txtSqlUser.Focus();
				return;
			}
			if (database == "") 
			{  
				MessageBox.Show("您没有选择或填写数据库！","错误",MessageBoxButtons.OK,MessageBoxIcon.Error);				
				return;
			}

			string connStr = "";
			this.btnTestSqlLinkToDatabase.Enabled = false;
			try
			{
				if (rdServerIdentify2.Checked)
				{
					connStr = this.linkStr2;
				}
				else
				{
					connStr = this.linkStr1;
				}
				connStr = connStr.Replace("[数据库路径]", this.txtSqlHost.Text);
				connStr = connStr.Replace("[用户名]", this.txtSqlUser.Text);
				connStr = connStr.Replace("[数据库]", database);
				connStr = connStr.Replace("[密码]", this.txtSqlPassword.Text);
				OleDB SqlServerDatabase = new OleDB(connStr);
				SqlServerDatabase.Open();
				if (SqlServerDatabase.Connection.State == ConnectionState.Open)
				{
					IsConnected = true;
					MessageBox.Show("成功连接到"+ database + "数据库", "成功", MessageBoxButtons.OK, MessageBoxIcon.Information);
					SqlServerDatabase.Close();
				}
				else
				{
					MessageBox.Show("数据库连接未能打开，请检查配置", "错误", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				this.btnTestSqlLinkToDatabase.Enabled = true;   
				MessageBox.Show("连接到数据库服务器发生以下错误: " + ex.Message+ "\r\n连接语句："+connStr,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
            
			}

			this.btnTestSqlLinkToDatabase.Enabled = true;

		}

		/// <summary>
		/// Swaps between the free-text name panel and the database list, which occupy the same
		/// place on the control.
		/// </summary>
		private void ckSqlDirectInput_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ckSqlDirectInput.Checked)
			{
				this.panelSqlDatabaseName.Visible = true;
				this.lblSelectSqlDatabase.Visible = false;
				this.cbxSqldatabaseList.Visible = false;
			}
			else
			{
				this.panelSqlDatabaseName.Visible = false;
				this.lblSelectSqlDatabase.Visible = true;
				this.cbxSqldatabaseList.Visible = true;
			}
		}


		/// <summary>
		/// Builds the same strings as the two templates, but by concatenation from the current
		/// control values. Example: Windows authentication, host (local) and database Sales give
		/// Provider=SQLOLEDB;Integrated Security=SSPI;Data Source=(local);Initial
		/// Catalog=Sales;Connect Timeout=15. No input is checked here, so an empty database yields
		/// an empty Initial Catalog.
		/// </summary>
		public string LinkStr
		{
			get
			{
				string database = this.ckSqlDirectInput.Checked ? this.txtSqlDatabaseName.Text : 
								cbxSqldatabaseList.SelectedIndex > -1 ? cbxSqldatabaseList.SelectedItem.ToString() : "";
				if(rdServerIdentify1.Checked) 
				{ // Window 身份认证 
					return "Provider=SQLOLEDB;"                 
						+ "Integrated Security=SSPI;" 
						+ "Data Source=" + this.txtSqlHost.Text + ";" 
						+ "Initial Catalog=" + database + ";" 
						+ "Connect Timeout=15";
				} 
				else 
				{ // SQLSERVER 身份认证 
					return "Provider=SQLOLEDB;" 
						+ "Data Source=" + this.txtSqlHost.Text + ";" 
						+ "User ID=" + this.txtSqlUser.Text + ";"
						+ "Password=" + this.txtSqlPassword.Text + ";" 
						+ "Initial Catalog=" + database + ";" 
						+ "Connect Timeout=15";
				}
			}
		}



		/// <summary>
		/// Captures the current settings as a SqlServer element with Host, ConnetionType, User,
		/// Password and Database attributes. ConnetionType is 1 for Windows authentication and 2
		/// otherwise, which is what LoadXmlElement expects.
		/// </summary>
		public XmlElement ToXmlElement()
		{
			try
			{
				string atType ="";
				if(rdServerIdentify1.Checked) 
				{ // Window 身份认证 
					atType = "1";
				} 
				else 
				{ // SQLSERVER 身份认证 
					atType = "2";
				}

				string database = this.ckSqlDirectInput.Checked? 
									this.txtSqlDatabaseName.Text : 
									cbxSqldatabaseList.SelectedIndex > -1 ? cbxSqldatabaseList.Text : "";
				// The element belongs to this new document, and the declaration added here is not
				// part of the returned element. A caller that adds the element to another document
				// has to import it first.
				XmlDocument xmlDoc = new XmlDocument();

				XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
				xmlDoc.AppendChild(xmldecl);



				XmlElement objProperty = xmlDoc.CreateElement("SqlServer");
				objProperty.SetAttribute("Host", this.txtSqlHost.Text);
				objProperty.SetAttribute("ConnetionType", atType);
				objProperty.SetAttribute("User", this.txtSqlUser.Text);
				objProperty.SetAttribute("Password", this.txtSqlPassword.Text);
				objProperty.SetAttribute("Database", database);
				

				return objProperty;

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Restores settings written by ToXmlElement. A missing attribute makes its Value access
		/// throw, the empty catch swallows it, and earlier assignments stay in place: with Database
		/// and ConnetionType present but User missing, only the host changes.
		/// </summary>
		public void LoadXmlElement(XmlElement element)
		{
			try
			{
				string database = element.Attributes["Database"].Value;
				string atType = element.Attributes["ConnetionType"].Value;
				
				this.txtSqlHost.Text = element.Attributes["Host"].Value; 
				this.txtSqlUser.Text =	element.Attributes["User"].Value;
				this.txtSqlPassword.Text = element.Attributes["Password"].Value;
				

                // The saved name may not be in the list, which stays empty until fetched, so
                // loading always switches to direct input. The visibility lines repeat the
                // CheckedChanged handler because that event does not fire when the box is already
                // checked.
                this.ckSqlDirectInput.Checked=true;
				this.panelSqlDatabaseName.Visible = true;
				this.lblSelectSqlDatabase.Visible = false;
				this.cbxSqldatabaseList.Visible = false;
				this.txtSqlDatabaseName.Text = database;
                                
				// Any value other than 1 selects SQL authentication. Changing the selection fires
				// rdServerIdentify1_CheckedChanged, which enables or disables the user and
				// password boxes.
				if (atType == "1")
				{
					this.rdServerIdentify1.Checked = true;
				}
				else
				{
					this.rdServerIdentify2.Checked = true;
				}

			}
			catch (Exception)
			{

			}
		}

		/// <summary>
		/// Asks for a new database name and creates it on the server, using a connection string
		/// built from the current settings. This is allowed only after a successful database list
		/// fetch.
		/// </summary>
		private void btnCreateNewMssql_Click(object sender, EventArgs e)
		{
			// This runs before the list check; unless it returns "", it disables the list button with
			// a wait cursor, so both branches below give the button back.
			string connStr = GetSqlServerConnStr();
			if (connStr == "")
				return;
			if (!this.SqlserverIsConnected)
			{
				MessageBox.Show("请先获取数据库列表,获取成功后再使用此功能", "注意", MessageBoxButtons.OK, MessageBoxIcon.Information);
				this.btnSqlTestConnect.Enabled = true;
			}
			else
			{
				NewDatabase frmNewDatabase = new NewDatabase();
				frmNewDatabase.StartPosition = FormStartPosition.CenterParent;
				if (frmNewDatabase.ShowDialog() == DialogResult.OK)
				{
					string newDatabase = frmNewDatabase.Database;
					try
					{
						OleDB SqlServerDatabase = new OleDB(connStr);
						SqlServerDatabase.Open();

						if (SqlServerDatabase.Connection.State == ConnectionState.Open)
						{

							// The name is wrapped in square brackets with each closing bracket
							// doubled, so a]b is sent as [a]]b], and a null name becomes an empty
							// one. An empty result from ExeQuery is treated as success.
							string result = SqlServerDatabase.ExeQuery("CREATE DATABASE [" + (newDatabase ?? "").Replace("]", "]]") + "]");
							if (String.IsNullOrEmpty(result))
							{
								// Switching to direct input shows the new name, because the list
								// does not contain it until it is fetched again.
								this.ckSqlDirectInput.Checked = true;
								this.txtSqlDatabaseName.Text = newDatabase;
								MessageBox.Show("成功创建数据库" + newDatabase, "成功", MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
							else
							{
								MessageBox.Show("创建新数据库失败，请检查配置或者手工创建\r\n错误信息：" + result, "错误", MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
						}
						else
						{
							this.cbxSqldatabaseList.Items.Clear();
							MessageBox.Show("没能打开与数据库的连接，请检查配置或直接填写数据库", "错误", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				this.btnSqlTestConnect.Cursor = Cursors.Arrow;
				this.btnSqlTestConnect.Enabled = true;
			}
		}
		/// <summary>
		/// Checks the host and, for SQL authentication, the user; if either is missing it shows a
		/// message and returns an empty string. Otherwise it disables the list button with a wait
		/// cursor and fills the matching template with the current values, including the selected
		/// or typed database.
		/// </summary>
		private string GetSqlServerConnStr()
		{
			if (this.txtSqlHost.Text.Length == 0)
			{
				MessageBox.Show("数据库服务器不得为空！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.txtSqlHost.Focus();
				return "";
			}

			if (this.rdServerIdentify2.Checked && this.txtSqlUser.Text.Length == 0)
			{
				MessageBox.Show("用户名不得为空！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.txtSqlUser.Focus();
				return "";
			}
			this.btnSqlTestConnect.Cursor = Cursors.WaitCursor;
			this.btnSqlTestConnect.Enabled = false;
			string database = this.ckSqlDirectInput.Checked ? this.txtSqlDatabaseName.Text : cbxSqldatabaseList.SelectedIndex > -1 ? cbxSqldatabaseList.SelectedItem.ToString() : "";
			string connStr = "";
			if (rdServerIdentify2.Checked)
			{
				connStr = this.linkStr2;
			}
			else
			{
				connStr = this.linkStr1;
			}
			connStr = connStr.Replace("[数据库路径]", this.txtSqlHost.Text);
			connStr = connStr.Replace("[用户名]", this.txtSqlUser.Text);
			connStr = connStr.Replace("[数据库]", database);
			connStr = connStr.Replace("[密码]", this.txtSqlPassword.Text);
			return connStr;
		}

        /// <summary>
        /// Windows authentication ignores user and password, so their boxes are disabled while it
        /// is selected. InitializeComponent also creates them disabled, to match the default
        /// selection.
        /// </summary>
        private void rdServerIdentify1_CheckedChanged(object sender, EventArgs e)
        {
            if (rdServerIdentify1.Checked)
            {
                this.txtSqlUser.Enabled = false;
                this.txtSqlPassword.Enabled = false;
            }
            else
            {
                this.txtSqlUser.Enabled = true;
                this.txtSqlPassword.Enabled = true;
            }

        }

        #region 实现DBConfig中的接口
        /// <summary>
        /// Runs the checks in order and reports only the first failure: host, SQL user, database
        /// name, then a successful connection test. Returns true only when all of them pass.
        /// </summary>
        public bool ValidateInput()
        {
            bool Res = true;
			string database = this.ckSqlDirectInput.Checked ? this.txtSqlDatabaseName.Text : cbxSqldatabaseList.SelectedIndex > -1 ? cbxSqldatabaseList.SelectedItem.ToString() : "";
            if (this.txtSqlHost.Text.Length == 0)
			{
				Res = false;
                MessageBox.Show("数据库服务器不得为空，请填写！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
			else if (this.rdServerIdentify2.Checked && this.txtSqlUser.Text == "")
			{
				Res = false;
                MessageBox.Show("在SQLSERVER用户认证的情况下，用户名不得为空，请填写！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else if (database == "")
			{
				Res = false;
                MessageBox.Show("您没有选择或填写数据库！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else if (!IsConnected)
			{
				Res = false;
                MessageBox.Show("请先确认数据库是否连接成功！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
            return Res;
        }
        #endregion 实现DBConfig中的接口

		#region 组件设计器生成的代码
		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Contained components are disposed only on an explicit Dispose call, not from a
			// finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region 组件设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.btnCreateNewMssql = new System.Windows.Forms.Button();
			this.label25 = new System.Windows.Forms.Label();
			this.btnTestSqlLinkToDatabase = new System.Windows.Forms.Button();
			this.lblSelectSqlDatabase = new System.Windows.Forms.Label();
			this.btnSqlTestConnect = new System.Windows.Forms.Button();
			this.cbxSqldatabaseList = new System.Windows.Forms.ComboBox();
			this.ckSqlDirectInput = new System.Windows.Forms.CheckBox();
			this.panelSqlDatabaseName = new System.Windows.Forms.Panel();
			this.txtSqlDatabaseName = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.txtSqlPassword = new System.Windows.Forms.TextBox();
			this.txtSqlUser = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.rdServerIdentify2 = new System.Windows.Forms.RadioButton();
			this.rdServerIdentify1 = new System.Windows.Forms.RadioButton();
			this.txtSqlHost = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.panelSqlDatabaseName.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCreateNewMssql
			// 
			this.btnCreateNewMssql.Location = new System.Drawing.Point(228, 115);
			this.btnCreateNewMssql.Name = "btnCreateNewMssql";
			this.btnCreateNewMssql.Size = new System.Drawing.Size(97, 23);
			this.btnCreateNewMssql.TabIndex = 62;
			this.btnCreateNewMssql.Text = "创建新数据库";
			this.btnCreateNewMssql.UseVisualStyleBackColor = true;
			this.btnCreateNewMssql.Click += new System.EventHandler(this.btnCreateNewMssql_Click);
			// 
			// label25
			// 
			this.label25.AutoSize = true;
			this.label25.Font = new System.Drawing.Font("Tahoma", 8F);
			this.label25.Location = new System.Drawing.Point(228, 9);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(103, 13);
			this.label25.TabIndex = 61;
			this.label25.Text = "(如127.0.0.1,1433)";
			// 
			// btnTestSqlLinkToDatabase
			// 
			this.btnTestSqlLinkToDatabase.Location = new System.Drawing.Point(108, 172);
			this.btnTestSqlLinkToDatabase.Name = "btnTestSqlLinkToDatabase";
			this.btnTestSqlLinkToDatabase.Size = new System.Drawing.Size(111, 23);
			this.btnTestSqlLinkToDatabase.TabIndex = 58;
			this.btnTestSqlLinkToDatabase.Text = "测试连接到数据库";
			this.btnTestSqlLinkToDatabase.UseVisualStyleBackColor = true;
			this.btnTestSqlLinkToDatabase.Click += new System.EventHandler(this.btnTestSqlLinkToDatabase_Click);
			// 
			// lblSelectSqlDatabase
			// 
			this.lblSelectSqlDatabase.AutoSize = true;
			this.lblSelectSqlDatabase.Font = new System.Drawing.Font("Tahoma", 8F);
			this.lblSelectSqlDatabase.Location = new System.Drawing.Point(8, 146);
			this.lblSelectSqlDatabase.Name = "lblSelectSqlDatabase";
			this.lblSelectSqlDatabase.Size = new System.Drawing.Size(79, 13);
			this.lblSelectSqlDatabase.TabIndex = 52;
			this.lblSelectSqlDatabase.Text = "选择数据库：";
			// 
			// btnSqlTestConnect
			// 
			this.btnSqlTestConnect.Location = new System.Drawing.Point(227, 143);
			this.btnSqlTestConnect.Name = "btnSqlTestConnect";
			this.btnSqlTestConnect.Size = new System.Drawing.Size(97, 23);
			this.btnSqlTestConnect.TabIndex = 56;
			this.btnSqlTestConnect.Text = "获取数据库列表";
			this.btnSqlTestConnect.UseVisualStyleBackColor = true;
			this.btnSqlTestConnect.Click += new System.EventHandler(this.btnSqlTestConnect_Click);
			// 
			// cbxSqldatabaseList
			// 
			this.cbxSqldatabaseList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxSqldatabaseList.FormattingEnabled = true;
			this.cbxSqldatabaseList.Location = new System.Drawing.Point(94, 143);
			this.cbxSqldatabaseList.Name = "cbxSqldatabaseList";
			this.cbxSqldatabaseList.Size = new System.Drawing.Size(122, 20);
			this.cbxSqldatabaseList.TabIndex = 53;
			// 
			// ckSqlDirectInput
			// 
			this.ckSqlDirectInput.AutoSize = true;
			this.ckSqlDirectInput.Location = new System.Drawing.Point(95, 121);
			this.ckSqlDirectInput.Name = "ckSqlDirectInput";
			this.ckSqlDirectInput.Size = new System.Drawing.Size(120, 16);
			this.ckSqlDirectInput.TabIndex = 54;
			this.ckSqlDirectInput.Text = "直接填写数据库名";
			this.ckSqlDirectInput.UseVisualStyleBackColor = true;
			this.ckSqlDirectInput.CheckedChanged += new System.EventHandler(this.ckSqlDirectInput_CheckedChanged);
			// 
			// panelSqlDatabaseName
			// 
			this.panelSqlDatabaseName.Controls.Add(this.txtSqlDatabaseName);
			this.panelSqlDatabaseName.Controls.Add(this.label12);
			this.panelSqlDatabaseName.Location = new System.Drawing.Point(5, 141);
			this.panelSqlDatabaseName.Name = "panelSqlDatabaseName";
			this.panelSqlDatabaseName.Size = new System.Drawing.Size(214, 25);
			this.panelSqlDatabaseName.TabIndex = 55;
			this.panelSqlDatabaseName.Visible = false;
			// 
			// txtSqlDatabaseName
			// 
			this.txtSqlDatabaseName.Location = new System.Drawing.Point(89, 2);
			this.txtSqlDatabaseName.Name = "txtSqlDatabaseName";
			this.txtSqlDatabaseName.Size = new System.Drawing.Size(122, 21);
			this.txtSqlDatabaseName.TabIndex = 29;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Font = new System.Drawing.Font("Tahoma", 8F);
			this.label12.Location = new System.Drawing.Point(3, 5);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(79, 13);
			this.label12.TabIndex = 28;
			this.label12.Text = "数据库名称：";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("Tahoma", 8F);
			this.label5.Location = new System.Drawing.Point(32, 76);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(55, 13);
			this.label5.TabIndex = 48;
			this.label5.Text = "用户名：";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Font = new System.Drawing.Font("Tahoma", 8F);
			this.label7.Location = new System.Drawing.Point(43, 98);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(43, 13);
			this.label7.TabIndex = 49;
			this.label7.Text = "密码：";
			// 
			// txtSqlPassword
			// 
			this.txtSqlPassword.Enabled = false;
			this.txtSqlPassword.Location = new System.Drawing.Point(95, 96);
			this.txtSqlPassword.Name = "txtSqlPassword";
			this.txtSqlPassword.PasswordChar = '*';
			this.txtSqlPassword.Size = new System.Drawing.Size(124, 21);
			this.txtSqlPassword.TabIndex = 51;
			// 
			// txtSqlUser
			// 
			this.txtSqlUser.Enabled = false;
			this.txtSqlUser.Location = new System.Drawing.Point(95, 73);
			this.txtSqlUser.Name = "txtSqlUser";
			this.txtSqlUser.Size = new System.Drawing.Size(124, 21);
			this.txtSqlUser.TabIndex = 50;
			this.txtSqlUser.Text = "sa";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Tahoma", 8F);
			this.label3.Location = new System.Drawing.Point(20, 35);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(67, 13);
			this.label3.TabIndex = 47;
			this.label3.Text = "认证方式：";
			// 
			// rdServerIdentify2
			// 
			this.rdServerIdentify2.AutoSize = true;
			this.rdServerIdentify2.Location = new System.Drawing.Point(95, 53);
			this.rdServerIdentify2.Name = "rdServerIdentify2";
			this.rdServerIdentify2.Size = new System.Drawing.Size(137, 16);
			this.rdServerIdentify2.TabIndex = 46;
			this.rdServerIdentify2.Text = "SQL-SERVER 用户认证";
			this.rdServerIdentify2.UseVisualStyleBackColor = true;
			// 
			// rdServerIdentify1
			// 
			this.rdServerIdentify1.AutoSize = true;
			this.rdServerIdentify1.Checked = true;
			this.rdServerIdentify1.Location = new System.Drawing.Point(95, 33);
			this.rdServerIdentify1.Name = "rdServerIdentify1";
			this.rdServerIdentify1.Size = new System.Drawing.Size(119, 16);
			this.rdServerIdentify1.TabIndex = 45;
			this.rdServerIdentify1.TabStop = true;
			this.rdServerIdentify1.Text = "Windows 系统认证";
			this.rdServerIdentify1.UseVisualStyleBackColor = true;
			this.rdServerIdentify1.CheckedChanged += new System.EventHandler(this.rdServerIdentify1_CheckedChanged);
			// 
			// txtSqlHost
			// 
			this.txtSqlHost.Location = new System.Drawing.Point(96, 5);
			this.txtSqlHost.Name = "txtSqlHost";
			this.txtSqlHost.Size = new System.Drawing.Size(123, 21);
			this.txtSqlHost.TabIndex = 44;
			this.txtSqlHost.Text = "(local)";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Tahoma", 8F);
			this.label2.Location = new System.Drawing.Point(32, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(55, 13);
			this.label2.TabIndex = 43;
			this.label2.Text = "服务器：";
			// 
			// SqlServer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.cbxSqldatabaseList);
			this.Controls.Add(this.lblSelectSqlDatabase);
			this.Controls.Add(this.btnCreateNewMssql);
			this.Controls.Add(this.label25);
			this.Controls.Add(this.btnTestSqlLinkToDatabase);
			this.Controls.Add(this.btnSqlTestConnect);
			this.Controls.Add(this.ckSqlDirectInput);
			this.Controls.Add(this.panelSqlDatabaseName);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.txtSqlPassword);
			this.Controls.Add(this.txtSqlUser);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.rdServerIdentify2);
			this.Controls.Add(this.rdServerIdentify1);
			this.Controls.Add(this.txtSqlHost);
			this.Controls.Add(this.label2);
			this.Location = new System.Drawing.Point(2, 12);
			this.Name = "SqlServer";
			this.Size = new System.Drawing.Size(333, 200);
			this.panelSqlDatabaseName.ResumeLayout(false);
			this.panelSqlDatabaseName.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion

	}
}
