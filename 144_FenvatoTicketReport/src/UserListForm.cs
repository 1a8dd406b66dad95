/*
 * Shows a read-only list of users, grouped by organisation, in a fixed tool window. A caller must
 * assign Organisations before the form loads. The Load handler then turns each Organisation into a
 * ListView group titled with its ToString text, and adds one row per User showing sign-on and
 * name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fenvato.TicketReport.Properties;

namespace Fenvato.TicketReport
{
    public class UserListForm : System.Windows.Forms.Form
    {

        #region Organisation / User Definitions
        private System.Windows.Forms.ListView uxUsers;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        /// <summary>
        /// The form never creates this list. It stays null until a caller sets Organisations, and
        /// the Load handler enumerates it unchecked, so a null value throws on load.
        /// </summary>
        private List<Organisation> organisations;

        public List<Organisation> Organisations
        {
            get { return organisations; }
            set { organisations = value; }
        }
        #endregion

        #region Form Content
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Form Constructor
        
        public UserListForm()
        {
            InitializeComponent();
        }
        #endregion

        #region Form OnLoad

        /// <summary>
        /// This runs once, on the Load event wired in InitializeComponent. Changes made to
        /// Organisations after load are not shown.
        /// </summary>
        private void UserListForm_Load(object sender, System.EventArgs e)
        {
            foreach (Organisation o in this.Organisations)
            {
                ListViewGroup group = new ListViewGroup(o.ToString());
                this.uxUsers.Groups.Add(group);

                foreach (User u in o.Users)
                {
                    // The item is tied to its group and also added to Items. In details view,
                    // SignOn fills the first column and the sub-item fills Name.
                    ListViewItem item = new ListViewItem(u.SignOn, group);
                    item.SubItems.Add(u.Name);
                    this.uxUsers.Items.Add(item);
                }
            }
        }
        #endregion

        #region Form Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Forms Designer genereated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserListForm));
            this.uxUsers = new ListView();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.SuspendLayout();

            // uxUsers
            this.uxUsers.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader3});
            this.uxUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxUsers.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.uxUsers.Location = new System.Drawing.Point(0, 0);
            this.uxUsers.Name = "uxUsers";
            this.uxUsers.Size = new System.Drawing.Size(399, 459);
            this.uxUsers.TabIndex = 0;
            this.uxUsers.UseCompatibleStateImageBehavior = false;
            this.uxUsers.View = System.Windows.Forms.View.Details;
            
            // columnHeader2
            this.columnHeader2.Text = "Son";
            // columnHeader3
            this.columnHeader3.Text = "Name";
            this.columnHeader3.Width = 299;
            // UserListForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(399, 459);
            this.Controls.Add(this.uxUsers);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserListForm";
            this.Text = "User List";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.UserListForm_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }

    [Serializable]
    public class Organisation
    {
        private string pcc;
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Pcc
        {
            get { return pcc; }
            set { pcc = value; }
        }

        public override string ToString()
        {
            // With Pcc "ABC" and Name "Head Office", this yields "ABC - Head Office", which
            // becomes the group header.
            return this.Pcc + " - " + this.Name;
        }

        /// <summary>
        /// The list starts empty, so an organisation with no users gives an empty group instead of
        /// a null reference.
        /// </summary>
        public List<User> Users = new List<User>();
    }

    [Serializable]
    public class User
    {
        private string signOn;
        private string name;

        public string SignOn
        {
            get { return signOn; }
            set { signOn = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string pcc;
        private string level;

        public string Pcc
        {
            get { return pcc; }
            set { pcc = value; }
        }

        public string Level
        {
            get { return level; }
            set { level = value; }
        }
    }
}
