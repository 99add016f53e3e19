/*
 * Shows a small fixed window with one label, used as a waiting message while other work runs.
 * SetLib posts new text to the label's thread and pumps messages until the background worker is
 * idle.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Drawing;
using System.Data.SqlClient;

namespace SynTools
{
    public class FormInstallation : Form
    {
        private Label LIB_Text;
        private System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
        private System.ComponentModel.IContainer components = null;

        public FormInstallation()
        {
            InitializeComponent();
        }
        public void SetLib(string texte)
        {
            // RunWorkerAsync throws InvalidOperationException if the worker is still busy, so
            // calls to SetLib must not overlap. The DoEvents loop below lets the posted label
            // update and other queued messages run while the caller waits.
            worker.RunWorkerAsync();
            LIB_Text.BeginInvoke(new UpdateTextCallback(this.EcrireLib), texte);
            while (worker.IsBusy)
            {
                Application.DoEvents();
            }
        }

        public delegate void UpdateTextCallback(string message);
        private void EcrireLib(string texte)
        {
            try
            {
                LIB_Text.Text = texte;
            }
            catch { }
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
            this.LIB_Text.Location = new Point(23, 33);
            this.LIB_Text.Name = "LIB_Text";
            this.LIB_Text.Size = new Size(99, 13);
            this.LIB_Text.TabIndex = 0;
            this.LIB_Text.Text = "Veuillez patienter ...";
            // 
            // FormInstallation
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(182, 91);
            this.ControlBox = false;
            this.Controls.Add(this.LIB_Text);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormInstallation";
            this.Text = "Installation ";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
