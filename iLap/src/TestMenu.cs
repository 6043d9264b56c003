/*
 * Provides an empty 148 by 148 bordered control using the same background and text colors as
 * FrmMsgBox. It hides itself as soon as it loses focus, so it behaves like a pop-up dismissed by
 * moving focus elsewhere.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cydania.GUI.WindowsMobile;
using Cydania.iLap.WindowsMobile.Controls;

namespace iLap
{
    public class TestMenu : UserControl
    {
        private IContainer components;

        public TestMenu()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hide only makes the control invisible; it stays in its parent and can be shown again.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            this.Hide();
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
            this.SuspendLayout();
            // 
            // TestMenu
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(120, 120, 120);
            this.BorderStyle = BorderStyle.FixedSingle;
            this.ForeColor = Color.FromArgb(250, 206, 1);
            this.Name = "TestMenu";
            this.Size = new Size(148, 148);
            this.ResumeLayout(false);
        }
    }
}
