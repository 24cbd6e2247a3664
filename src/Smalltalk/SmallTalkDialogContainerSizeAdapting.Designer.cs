namespace Dorsavel.INCA.ExperimentEnvironment.ExEnUI.Framework.Smalltalk
{
    public class SmallTalkDialogContainerSizeAdapting : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public SmallTalkDialogContainerSizeAdapting()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SmallTalkDialogContainerSizeAdapting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Name = "SmallTalkDialogContainerSizeAdapting";
            this.ResumeLayout(false);

        }

    }
}
