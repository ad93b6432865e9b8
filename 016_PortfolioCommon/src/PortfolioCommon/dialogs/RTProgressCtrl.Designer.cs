namespace PortfolioCommon.dialogs
{
    partial class RTProgressCtrl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.GridControl = new GridControls();
            this.SuspendLayout();
            // 
            // GridControl
            // 
            this.GridControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.GridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridControl.Location = new System.Drawing.Point(0, 0);
            this.GridControl.Name = "GridControl";
            this.GridControl.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.GridControl.SelectionMode = SourceGrid.GridSelectionMode.Column;
            this.GridControl.Size = new System.Drawing.Size(569, 405);
            this.GridControl.TabIndex = 0;
            this.GridControl.TabStop = true;
            this.GridControl.ToolTipText = "";
            // 
            // RTProgressCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GridControl);
            this.Name = "RTProgressCtrl";
            this.Size = new System.Drawing.Size(569, 405);
            this.ResumeLayout(false);

        }

        #endregion

        private GridControls GridControl;
    }
}
