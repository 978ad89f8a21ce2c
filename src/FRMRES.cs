/*
 * Shows one auto-sized picture box whose image is loaded from this form's resources under
 * "picMSN.Image". The form adds no behaviour beyond the designer layout and disposal.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace EPMSN
{
	public class FRMRES : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox picMSN;
		private System.ComponentModel.Container components = null;

		public FRMRES()
		{
			InitializeComponent();

		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FRMRES));
			this.picMSN = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// picMSN
			// 
			this.picMSN.Image = 	((System.Drawing.Image)(resources.GetObject("picMSN.Image")));
			this.picMSN.Location = new System.Drawing.Point(16, 16);
			this.picMSN.Name = "picMSN";
			this.picMSN.Size = new System.Drawing.Size(17, 20);
			this.picMSN.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picMSN.TabIndex = 0;
			this.picMSN.TabStop = false;
			// 
			// FRMRES
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.picMSN);
			this.Name = "FRMRES";
			this.Text = "FRMRES";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
