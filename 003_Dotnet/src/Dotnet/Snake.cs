using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.DirectX.AudioVideoPlayback;
using Microsoft.Win32;

namespace DotNet
{
public enum MoveWay
{
		Left, Right, Up, Down
}
public class EntryPoint
{
		public static void Main()
           {
              MyForm form = new MyForm();
              Application.Run(form);
          }
}

public class MyForm: Form
{
	private MyPanel pnlDraw;
	private System.Windows.Forms.Timer timer;
	
	private Rectangle rField;
	private Rectangle[] rSnake,rFood;
	
	private ArrayList arrBody;
	private ArrayList arrBrush;

	private ImageList imgList;
	private ImageList imgListSnake;
	private ImageList imgListFood;

	private int nSnakeBodies;
	private int nNumberFood;
	
	private bool bGameRunning = false;
	private MoveWay way;
	

	private Brush brSnakeV;
	private Brush brSnakeH;
	private Brush brFood;

	private Brush brHeadUp;
	private Brush brHeadRight;
	private Brush brHeadDown;
	private Brush brHeadLeft;
	
	private Audio aSoundFood;
	private Audio aSoundDuring;
	private Audio aSoundDie;


    private void pnlDraw_Paint(object sender, PaintEventArgs e)
    {
		Graphics g = e.Graphics;
		g.SmoothingMode = SmoothingMode.AntiAlias;

		// TileFlipXY mirrors alternate tiles so their edges meet seamlessly.
		Brush brFondo = new TextureBrush(imgList.Images[0],WrapMode.TileFlipXY);

		g.FillRectangle(brFondo,rField);

		g.FillRectangles(brFood,rFood);
		
		// Index 0 is the head, drawn last so it sits on top of the body. arrBrush runs parallel to
		// arrBody: 0 means vertical, 1 means horizontal, and any other value is not drawn.
		for (int i=1;i<arrBody.Count;i++)
			if ((int)arrBrush[i] == 0 ) g.FillRectangle(brSnakeV,(Rectangle)arrBody[i]);else
			if ((int)arrBrush[i] == 1 ) g.FillRectangle(brSnakeH,(Rectangle)arrBody[i]);

		if (way == MoveWay.Up ) g.FillRectangle(brHeadUp,(Rectangle)arrBody[0]);else
		if (way == MoveWay.Right ) g.FillRectangle(brHeadRight,(Rectangle)arrBody[0]);else
		if (way == MoveWay.Down ) g.FillRectangle(brHeadDown,(Rectangle)arrBody[0]);else
		if (way == MoveWay.Left ) g.FillRectangle(brHeadLeft,(Rectangle)arrBody[0]);
	}

	private void MyForm_SizeChanged(object sender,EventArgs e)
	{
	}




}

public class MyPanel : Panel
{
	public MyPanel() : base()
	{
		// Double buffering with all painting in WM_PAINT avoids flicker when the whole field is
		// redrawn on every frame.
		base.SetStyle( ControlStyles.UserPaint | 
			 			ControlStyles.AllPaintingInWmPaint | 
			 			ControlStyles.DoubleBuffer ,true);
	}
}

	public class Register : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbl;
		private System.Windows.Forms.TextBox txt;
		private System.Windows.Forms.TextBox txtCode;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;
	
		public Register()
		{
			InitializeComponent();

			string rKey;
			rKey = "zipping";
			string rKey2;
			rKey2 = "rarring";
			Microsoft.Win32.RegistryKey key,key2;
			int iGetValue;


			try
			{
				key = Registry.ClassesRoot.OpenSubKey(rKey);
				key2 = Registry.ClassesRoot.OpenSubKey(rKey2);

				// OpenSubKey returns null when the key is absent, so on first run this throws and
				// the catch block creates both keys.
				iGetValue = ((int)key.GetValue(null));

				int iSerial = (int) (iGetValue/System.DateTime.Now.Year/1988);
				lbl.Text = "Please register!! Send your code and e-mail to register@snakegame.example  and wait for answer how to register!!!(2 days)";
				txt.Text = iGetValue.ToString();
			}

			catch
			{
			
				Microsoft.Win32.RegistryKey rKey123;

				
				rKey123 = Registry.ClassesRoot.CreateSubKey(rKey);

				try
				{

					// The stored value is day of month × year × 1988. With day 5 and year Y it is
					// 5 × Y × 1988, so dividing by the current year and then by 1988 gives back 5,
					// but only within the same year.
					rKey123.SetValue(null,System.DateTime.Now.Day*System.DateTime.Now.Year*1988);
				}
				finally
				{
				rKey123.Close();
				}
				
				rKey123 = Registry.ClassesRoot.CreateSubKey(rKey2);
				
				try
				{

					// The unlock value starts at 0 until a matching code is entered.
					rKey123.SetValue(null,0);

				}
				finally
				{
				rKey123.Close();
				}
				
				
				key = Registry.ClassesRoot.OpenSubKey(rKey);



				iGetValue = ((int)key.GetValue(null));

				lbl.Text = "Please register!! Send your code and e-mail to register@snakegame.example  and wait for answer how to register!!!(2 days)";
				txt.Text = iGetValue.ToString();

			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.txtCode = new System.Windows.Forms.TextBox();
			this.lbl = new System.Windows.Forms.Label();
			this.txt = new System.Windows.Forms.TextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtCode
			// 
			this.txtCode.Location = new System.Drawing.Point(8, 88);
			this.txtCode.Name = "txtCode";
			this.txtCode.Size = new System.Drawing.Size(352, 20);
			this.txtCode.TabIndex = 0;
			this.txtCode.Text = "";
			// 
			// lbl
			// 
			this.lbl.Location = new System.Drawing.Point(8, 8);
			this.lbl.Name = "lbl";
			this.lbl.Size = new System.Drawing.Size(352, 32);
			this.lbl.TabIndex = 1;
			// 
			// txt
			// 
			this.txt.Enabled = false;
			this.txt.Location = new System.Drawing.Point(8, 48);
			this.txt.Name = "txt";
			this.txt.ReadOnly = true;
			this.txt.Size = new System.Drawing.Size(352, 20);
			this.txt.TabIndex = 2;
			this.txt.Text = "";
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOk.Location = new System.Drawing.Point(288, 112);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Location = new System.Drawing.Point(8, 112);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Later";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// Register
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(376, 149);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnCancel,
																		  this.btnOk,
																		  this.txt,
																		  this.txtCode,
																		  this.lbl});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "Register";
			this.Text = "Register";
			this.ResumeLayout(false);

		}
		#endregion


		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			string rKey;
			rKey = "zipping";
			string rKey2;
			rKey2 = "rarring";

			int iCodeValue = 0;

			try
			{
				// Non-numeric text throws FormatException, and values outside the int range throw
				// OverflowException.
				iCodeValue = Convert.ToInt32(txtCode.Text);
			}

			catch
			{
				MessageBox.Show("Code is wrong!!!");
				return;
			}
			
			// A code of 0 closes as Cancel without touching the registry.
			if (iCodeValue == 0)
			{
				this.DialogResult = DialogResult.Cancel;
				this.Close();

			}
			else
			{
				try
				{
					Microsoft.Win32.RegistryKey key;

					key = Registry.ClassesRoot.OpenSubKey(rKey);
					// This recovers the install day of the month from the stored value in the same
					// way as in the constructor.
					int iSerial = (int) ((int)key.GetValue(null)/System.DateTime.Now.Year/1988);

					// A code passes when code / 1988 / 1988 equals the install day. For day 5, any
					// value from 19,760,720 (5 × 3,952,144) through 23,712,863 matches.
					int iSerial2 = (int) (iCodeValue/1988/1988);

					if (iSerial == iSerial2)
					{
					
						Microsoft.Win32.RegistryKey rKey123;				
						rKey123 = Registry.ClassesRoot.CreateSubKey(rKey2);

						try
						{

							rKey123.SetValue(null,iCodeValue);
						}
						finally
						{
							rKey123.Close();
						}

					}
					else
					{
						MessageBox.Show("Please Register!");
				
				
				
			
						int iDay=System.DateTime.Now.Day;

						// The grace window is 0 to 2 days after the install day, within the same
						// month. Outside it the dialog closes with Cancel.
						if (iDay-iSerial < 0 || iDay-iSerial > 2)
						{
							MessageBox.Show("You are not registered!!!");
							this.DialogResult = DialogResult.Cancel;
							this.Close();
							return;
						
						}


					}

				}
				catch 
				{
					MessageBox.Show("Wrong registration");
					this.DialogResult = DialogResult.Cancel;
					return;
				}
				
				this.DialogResult = DialogResult.OK;
				this.Close();


			}	
		}
	}	
}
