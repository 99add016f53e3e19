/*
 * Defines two small dialogs. PasswordForm asks for a password and sets DialogResult.OK only when
 * the entry matches the constant m_mdp. FormAttend shows a waiting message whose text can be
 * replaced while it is open.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Drawing;
using System.Data.SqlClient;

namespace SynTools
{
    public class PasswordForm : Form
    {
        private const string m_mdp = "PASSWORD_PLACEHOLDER";
        private TextBox m_tb_mdp;
        private Button m_bt_Ok;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// When _estchezDorsatix is true, the field is prefilled.
        /// </summary>
        public PasswordForm(bool _estchezDorsatix)
        {
            InitializeComponent();
            if (_estchezDorsatix)
                m_tb_mdp.Text = m_mdp;
        }

        private void m_bt_Ok_Click(object sender, EventArgs e)
        {
            // The entry is uppercased before the comparison, so the case of the typed letters does
            // not matter, but the constant is compared as written. A mismatch still closes the
            // form, with DialogResult None.
            if (m_tb_mdp.Text.ToUpper() == m_mdp)
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            else
                this.DialogResult = System.Windows.Forms.DialogResult.None;
            this.Close();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Enter:
                    {
                        // Enter validates from any control, even when the focus is outside the OK
                        // button, and the key is still passed on to base.ProcessCmdKey.
                        m_bt_Ok_Click(null, null);
                    }
                    break;

                default:
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_tb_mdp = new TextBox();
            this.m_bt_Ok = new Button();
            this.SuspendLayout();
            // 
            // m_tb_mdp
            // 
            this.m_tb_mdp.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.m_tb_mdp.Location = new Point(4, 6);
            this.m_tb_mdp.Name = "m_tb_mdp";
            this.m_tb_mdp.PasswordChar = '*';
            this.m_tb_mdp.Size = new Size(198, 20);
            this.m_tb_mdp.TabIndex = 0;
            this.m_tb_mdp.UseSystemPasswordChar = true;
            // 
            // m_bt_Ok
            // 
            this.m_bt_Ok.Location = new Point(68, 28);
            this.m_bt_Ok.MaximumSize = new Size(75, 23);
            this.m_bt_Ok.MinimumSize = new Size(75, 23);
            this.m_bt_Ok.Name = "m_bt_Ok";
            this.m_bt_Ok.Size = new Size(75, 23);
            this.m_bt_Ok.TabIndex = 1;
            this.m_bt_Ok.Text = "OK";
            this.m_bt_Ok.UseVisualStyleBackColor = true;
            this.m_bt_Ok.Click += new EventHandler(this.m_bt_Ok_Click);
            // 
            // PasswordForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(207, 52);
            this.Controls.Add(this.m_bt_Ok);
            this.Controls.Add(this.m_tb_mdp);
            this.MaximizeBox = false;
            this.MaximumSize = new Size(299, 95);
            this.MinimizeBox = false;
            this.Name = "PasswordForm";
            this.Text = "Mots de passe";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    public class FormAttend : Form
    {
        private Label LIB_Text;
        private System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
        private System.ComponentModel.IContainer components = null;

        public FormAttend(string texte)
        {
            InitializeComponent();
            SetTexte(texte);
        }
        public void SetTexte(string texte)
        {
            LIB_Text.Text = texte;
            // Refresh repaints at once, so the new text shows even while the caller keeps the UI
            // thread busy.
            this.Refresh();
        }

        public delegate void UpdateTextCallback(string message);
        public void SetTexteT(string texte)
        {
            worker.RunWorkerAsync();
            try
            {
                // From another thread the update is posted to the label's thread and runs later;
                // on the UI thread it is applied and repainted at once. Exceptions from either
                // branch are discarded.
                if (this.InvokeRequired)
                    LIB_Text.BeginInvoke(new UpdateTextCallback(this.SetTexte), texte);
                else
                {
                    this.LIB_Text.Text = texte;
                    this.Refresh();
                }
            }
            catch { }
            // Messages are pumped until the worker is idle. A second call while the worker is busy
            // throws from RunWorkerAsync, which sits outside the try.
            while (worker.IsBusy)
            {
                Application.DoEvents();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.LIB_Text = new Label();
            this.SuspendLayout();
            // 
            // LIB_Text
            // 
            this.LIB_Text.AutoSize = true;
            this.LIB_Text.Location = new Point(4, 48);
            this.LIB_Text.Name = "LIB_Text";
            this.LIB_Text.Size = new Size(0, 13);
            this.LIB_Text.TabIndex = 0;
            // 
            // FormAttend
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(454, 124);
            this.Controls.Add(this.LIB_Text);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FormAttend";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
