/*
 * Checks the SqlServer settings panel by driving its controls directly. The tests cover the
 * connection string LinkStr builds, the XML round trip, validation, and how the login and database
 * switches enable or show fields. xUnit makes a fresh form and panel for every test; the
 * constructor shows the form and Dispose disposes it.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Cylatra.DatabaseUI;
using Xunit;

namespace Cylatra.Tests
{
    public class SqlServerTests : IDisposable
    {
        private readonly Form form = new Form();
        private readonly SqlServer panel = new SqlServer();

        public SqlServerTests()
        {
            // Visible reads false for every control until its form is shown.
            form.Controls.Add(panel);
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        [Fact]
        public void LinkStrForWindowsLoginAndTypedDatabase()
        {
            panel.txtSqlHost.Text = "server";
            panel.ckSqlDirectInput.Checked = true;
            panel.txtSqlDatabaseName.Text = "typed";
            DBConfig config = panel;
            // Windows login is the default, so the string uses Integrated Security=SSPI with no
            // user or password. The typed name becomes the catalog because direct input is on.
            Assert.Equal("Provider=SQLOLEDB;Integrated Security=SSPI;Data Source=server;Initial Catalog=typed;Connect Timeout=15", config.LinkStr);
        }

        [Fact]
        public void LinkStrForSqlServerLoginAndListedDatabase()
        {
            panel.txtSqlHost.Text = "server";
            panel.rdServerIdentify2.Checked = true;
            panel.txtSqlPassword.Text = "pw";
            panel.cbxSqldatabaseList.Items.AddRange(new object[] { "one", "two" });
            panel.cbxSqldatabaseList.SelectedIndex = 1;
            panel.txtSqlDatabaseName.Text = "typed but not switched on";
            // No user was typed, yet the string has User ID=sa. Direct input is off, so the
            // catalog is the selected list item (index 1, "two") and the typed name is ignored.
            Assert.Equal("Provider=SQLOLEDB;Data Source=server;User ID=sa;Password=pw;Initial Catalog=two;Connect Timeout=15", panel.LinkStr);
        }

        [Fact]
        public void SavedSettingsLoadIntoAnotherPanel()
        {
            panel.txtSqlHost.Text = "server";
            panel.rdServerIdentify2.Checked = true;
            panel.txtSqlUser.Text = "user";
            panel.txtSqlPassword.Text = "pw";
            panel.cbxSqldatabaseList.Items.Add("listed");
            panel.cbxSqldatabaseList.SelectedIndex = 0;
            XmlDocument saved = new XmlDocument();
            // Copied through OuterXml into a separate document, so the second panel loads parsed
            // XML.
            saved.LoadXml(panel.ToXmlElement().OuterXml);

            SqlServer loaded = new SqlServer();
            // Added to the shown form so that its controls' Visible values are meaningful.
            form.Controls.Add(loaded);
            loaded.LoadXmlElement(saved.DocumentElement);
            Assert.Equal(panel.LinkStr, loaded.LinkStr);
            Assert.Equal("user", loaded.txtSqlUser.Text);
            Assert.True(loaded.rdServerIdentify2.Checked);
            Assert.True(loaded.txtSqlUser.Enabled);
            // After loading, the panel is in direct-input mode, with the typed field shown and the
            // list hidden. Its LinkStr still matches the panel that used the list.
            Assert.True(loaded.ckSqlDirectInput.Checked);
            Assert.True(loaded.panelSqlDatabaseName.Visible);
            Assert.False(loaded.cbxSqldatabaseList.Visible);
        }

        [Fact]
        public void ValidateInputPassesOnceConnected()
        {
            panel.ckSqlDirectInput.Checked = true;
            panel.txtSqlDatabaseName.Text = "typed";
            panel.IsConnected = true;
            // No host was typed, so ValidateInput does not require one in this state.
            Assert.True(panel.ValidateInput());
        }

        [Fact]
        public void SwitchesShowAndEnableTheirFields()
        {
            // The defaults are Windows login, which leaves the user box disabled, and a visible
            // database list.
            Assert.False(panel.txtSqlUser.Enabled);
            Assert.True(panel.cbxSqldatabaseList.Visible);
            panel.rdServerIdentify2.Checked = true;
            panel.ckSqlDirectInput.Checked = true;
            Assert.True(panel.txtSqlUser.Enabled);
            Assert.True(panel.txtSqlPassword.Enabled);
            Assert.True(panel.panelSqlDatabaseName.Visible);
            Assert.False(panel.cbxSqldatabaseList.Visible);
            panel.rdServerIdentify1.Checked = true;
            panel.ckSqlDirectInput.Checked = false;
            Assert.False(panel.txtSqlPassword.Enabled);
            Assert.False(panel.panelSqlDatabaseName.Visible);
            Assert.True(panel.cbxSqldatabaseList.Visible);
        }
    }
}
