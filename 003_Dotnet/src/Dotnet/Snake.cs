/*
 * A Snake game for Windows Forms: a registration dialog reads or creates two registry values, and
 * the game window opens only if that dialog closes with OK. The game form keeps the snake as two
 * parallel lists, holding cell rectangles and brush indices with the head first, plus an array of
 * food cells. A 100 ms timer moves the head one cell, checks the walls, the body and the food, and
 * then invalidates a double-buffered panel. The panel's Paint handler draws the field, the food,
 * the body, and a head image picked by the current direction. Arrow keys steer while a game runs
 * and start a new game after the snake dies.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Collections;
using System.ComponentModel;
using System.IO;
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
              // The game runs only when the registration dialog closes with OK.
              Register register = new Register();
              if (register.ShowDialog() != DialogResult.OK) return;
              Application.Run(new MyForm());
          }
}

public class MyForm: Form
{
	private MyPanel pnlDraw;
	private System.Windows.Forms.Timer timer;
	
	private Rectangle rField;
	/// <summary>
	/// rSnake holds only the starting segments. rFood has nNumberFood cells, and each one is
	/// replaced in place when eaten.
	/// </summary>
	private Rectangle[] rSnake,rFood;
	
	/// <summary>
	/// arrBody and arrBrush stay in step: index 0 is the head and the last index is the tail. An
	/// arrBrush entry of 0 paints a segment with brSnakeV and 1 with brSnakeH.
	/// </summary>
	private ArrayList arrBody;
	private ArrayList arrBrush;

	private ImageList imgList;
	private ImageList imgListSnake;
	private ImageList imgListFood;

	/// <summary>
	/// nSnakeBodies sets the starting length in NewGame and grows with each meal, but movement and
	/// painting use arrBody.Count.
	/// </summary>
	private int nSnakeBodies;
	private int nNumberFood;
	
	/// <summary>
	/// Decides whether an arrow key steers or restarts.
	/// </summary>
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

	private Random rnd = new Random();

	public MyForm()
	{
		this.Text = "Snake";
		this.FormBorderStyle = FormBorderStyle.FixedSingle;

		// The art is embedded in the program; snake.bmp is a strip of six cells: vertical and
		// horizontal body, then the head going up, right, down and left.
		imgList = new ImageList();
		imgList.Images.Add(new Bitmap(typeof(MyForm), "field.bmp"));
		imgListSnake = new ImageList();
		imgListSnake.Images.AddStrip(new Bitmap(typeof(MyForm), "snake.bmp"));
		imgListFood = new ImageList();
		imgListFood.Images.Add(new Bitmap(typeof(MyForm), "food.bmp"));

		brSnakeV = new TextureBrush(imgListSnake.Images[0]);
		brSnakeH = new TextureBrush(imgListSnake.Images[1]);
		brHeadUp = new TextureBrush(imgListSnake.Images[2]);
		brHeadRight = new TextureBrush(imgListSnake.Images[3]);
		brHeadDown = new TextureBrush(imgListSnake.Images[4]);
		brHeadLeft = new TextureBrush(imgListSnake.Images[5]);
		brFood = new TextureBrush(imgListFood.Images[0]);

		string sDir = Path.Combine(Application.StartupPath, "Snake");
		aSoundFood = new Audio(Path.Combine(sDir, "food.wav"));
		aSoundDuring = new Audio(Path.Combine(sDir, "during.wav"));
		aSoundDie = new Audio(Path.Combine(sDir, "die.wav"));

		// Cells are image-sized and start at the panel's origin, where the texture brushes start.
		Size size = imgListSnake.ImageSize;
		// The field is 30 by 20 cells; with 16-pixel images, for example, it is 480 by 320 pixels,
		// and the client area takes that size.
		rField = new Rectangle(0, 0, 30 * size.Width, 20 * size.Height);
		pnlDraw = new MyPanel();
		pnlDraw.Dock = DockStyle.Fill;
		pnlDraw.Paint += new PaintEventHandler(pnlDraw_Paint);
		this.Controls.Add(pnlDraw);
		this.ClientSize = rField.Size;
		this.SizeChanged += new EventHandler(MyForm_SizeChanged);
		this.KeyDown += new KeyEventHandler(MyForm_KeyDown);

		timer = new System.Windows.Forms.Timer();
		timer.Interval = 100;
		timer.Tick += new EventHandler(timer_Tick);

		nNumberFood = 3;
		// NewGame goes last because it uses the sounds, timer, panel, field and food count set
		// above.
		NewGame();
	}

    /// <summary>
    /// Layers are painted back to front, so the head, drawn last, covers whatever lies under it.
    /// </summary>
    private void pnlDraw_Paint(object sender, PaintEventArgs e)
    {
		Graphics g = e.Graphics;
		g.SmoothingMode = SmoothingMode.AntiAlias;

		// The background brush is made and disposed on every paint; TileFlipXY mirrors alternate
		// tiles.
		Brush brFondo = new TextureBrush(imgList.Images[0],WrapMode.TileFlipXY);

		g.FillRectangle(brFondo,rField);
		brFondo.Dispose();

		g.FillRectangles(brFood,rFood);
		
		for (int i=1;i<arrBody.Count;i++)
			if ((int)arrBrush[i] == 0 ) g.FillRectangle(brSnakeV,(Rectangle)arrBody[i]);else
			if ((int)arrBrush[i] == 1 ) g.FillRectangle(brSnakeH,(Rectangle)arrBody[i]);

		// The head image follows way, which a key press can change between ticks, so the head may
		// face a new direction before it moves.
		if (way == MoveWay.Up ) g.FillRectangle(brHeadUp,(Rectangle)arrBody[0]);else
		if (way == MoveWay.Right ) g.FillRectangle(brHeadRight,(Rectangle)arrBody[0]);else
		if (way == MoveWay.Down ) g.FillRectangle(brHeadDown,(Rectangle)arrBody[0]);else
		if (way == MoveWay.Left ) g.FillRectangle(brHeadLeft,(Rectangle)arrBody[0]);
	}

	private void MyForm_SizeChanged(object sender,EventArgs e)
	{
	}

	/// <summary>
	/// Resets to four horizontal segments heading right in the middle row. For example, i=0 (the
	/// head) lands at column 4 and i=3 at column 1, in row 20/2 = 10.
	/// </summary>
	private void NewGame()
	{
		Size size = imgListSnake.ImageSize;
		nSnakeBodies = 4;
		way = MoveWay.Right;
		rSnake = new Rectangle[nSnakeBodies];
		arrBrush = new ArrayList();
		for (int i=0;i<nSnakeBodies;i++)
		{
			rSnake[i] = new Rectangle(rField.X + (nSnakeBodies - i) * size.Width, rField.Y + rField.Height / size.Height / 2 * size.Height, size.Width, size.Height);
			arrBrush.Add(1);
		}
		// arrBody is a growable copy of the starting segments, so later growth leaves rSnake
		// unchanged.
		arrBody = new ArrayList(rSnake);

		// Food is placed after arrBody exists, because NewFood checks it. Unfilled slots still
		// hold zero-size rectangles, which never equal a cell.
		rFood = new Rectangle[nNumberFood];
		for (int i=0;i<nNumberFood;i++) rFood[i] = NewFood();

		bGameRunning = true;
		aSoundDuring.Play();
		timer.Start();
		pnlDraw.Invalidate();
	}

	// A free cell of the field, on neither the snake nor other food.
	private Rectangle NewFood()
	{
		// Columns and rows are drawn at random using the food image's size and redrawn until the
		// cell is free; the loop returns only once such a cell turns up.
		Size size = imgListFood.ImageSize;
		Rectangle r;
		do
			r = new Rectangle(rField.X + rnd.Next(rField.Width / size.Width) * size.Width, rField.Y + rnd.Next(rField.Height / size.Height) * size.Height, size.Width, size.Height);
		while (arrBody.Contains(r) || Array.IndexOf(rFood, r) >= 0);
		return r;
	}

	/// <summary>
	/// Only arrow keys count. Any direction is accepted, and reversing onto the neck puts the head
	/// on segment 1 at the next tick, which counts as a hit.
	/// </summary>
	private void MyForm_KeyDown(object sender, KeyEventArgs e)
	{
		MoveWay newWay;
		if (e.KeyCode == Keys.Up) newWay = MoveWay.Up; else
		if (e.KeyCode == Keys.Right) newWay = MoveWay.Right; else
		if (e.KeyCode == Keys.Down) newWay = MoveWay.Down; else
		if (e.KeyCode == Keys.Left) newWay = MoveWay.Left; else return;

		if (bGameRunning) way = newWay; else NewGame();
	}

	private void timer_Tick(object sender, EventArgs e)
	{
		// Rectangle is a value type, so moving rHead leaves arrBody[0] unchanged.
		Rectangle rHead = (Rectangle)arrBody[0];
		if (way == MoveWay.Up ) rHead.Y -= rHead.Height; else
		if (way == MoveWay.Right ) rHead.X += rHead.Width; else
		if (way == MoveWay.Down ) rHead.Y += rHead.Height; else
		if (way == MoveWay.Left ) rHead.X -= rHead.Width;

		// Unless the snake eats, its tail leaves its cell in the same move, so the head may enter it.
		int nFood = Array.IndexOf(rFood, rHead);
		// Segments below nTail are obstacles. With four segments and no food, nTail is 3, so the
		// head may step onto the tail at index 3.
		int nTail = nFood < 0 ? arrBody.Count - 1 : arrBody.Count;
		int nHit = arrBody.IndexOf(rHead);
		// Stopping the timer freezes the game until an arrow key calls NewGame.
		if (!rField.Contains(rHead) || (nHit >= 0 && nHit < nTail))
		{
			bGameRunning = false;
			timer.Stop();
			aSoundDuring.Stop();
			aSoundDie.Play();
			return;
		}

		// Without food, the tail goes before the head is added, keeping the length. With food
		// nothing is removed, so the snake grows by one.
		if (nFood < 0)
		{
			arrBody.RemoveAt(nTail);
			arrBrush.RemoveAt(nTail);
		}
		arrBody.Insert(0, rHead);
		// The new head's segment is vertical (0) or horizontal (1) by the direction it moved.
		arrBrush.Insert(0, way == MoveWay.Up || way == MoveWay.Down ? 0 : 1);
		if (nFood >= 0)
		{
			nSnakeBodies++;
			aSoundFood.Play();
			// The eaten slot is refilled after the head is inserted, so the new food avoids the
			// head too.
			rFood[nFood] = NewFood();
		}
		pnlDraw.Invalidate();
	}




}

/// <summary>
/// User paint, all painting in WM_PAINT and double buffering keep the 100 ms redraws from
/// flickering.
/// </summary>
public class MyPanel : Panel
{
	public MyPanel() : base()
	{
		base.SetStyle( ControlStyles.UserPaint | 
			 			ControlStyles.AllPaintingInWmPaint | 
			 			ControlStyles.DoubleBuffer ,true);
	}
}

	/// <summary>
	/// Shows the stored first registry value in the read-only box and compares a code typed into
	/// txtCode when OK is pressed.
	/// </summary>
	public class Register : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbl;
		private System.Windows.Forms.TextBox txt;
		private System.Windows.Forms.TextBox txtCode;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;
	
		/// <summary>
		/// If the first key is missing, OpenSubKey gives null and the read throws. The catch branch
		/// then creates both keys: the first from the current day and year, the second as 0. It
		/// then reads the first key back.
		/// </summary>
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

					// btnOk_Click divides this by the current year and 1988, which gives back the
					// day it was stored as long as the year is the same.
					rKey123.SetValue(null,System.DateTime.Now.Day*System.DateTime.Now.Year*1988);
				}
				finally
				{
				rKey123.Close();
				}
				
				rKey123 = Registry.ClassesRoot.CreateSubKey(rKey2);
				
				try
				{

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


		/// <summary>
		/// Cancel makes Main return without starting the game.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// A code that is not a number keeps the dialog open, and zero cancels. Otherwise the code
		/// is compared against the stored day; any exception sets Cancel, which by itself ends the
		/// modal dialog.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			string rKey;
			rKey = "zipping";
			string rKey2;
			rKey2 = "rarring";

			int iCodeValue = 0;

			try
			{
				iCodeValue = Convert.ToInt32(txtCode.Text);
			}

			catch
			{
				MessageBox.Show("Code is wrong!!!");
				return;
			}
			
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
					int iSerial = (int) ((int)key.GetValue(null)/System.DateTime.Now.Year/1988);

					// Integer division truncates, so a whole range of codes gives the same
					// quotient.
					int iSerial2 = (int) (iCodeValue/1988/1988);

					if (iSerial == iSerial2)
					{
					
						Microsoft.Win32.RegistryKey rKey123;				
						rKey123 = Registry.ClassesRoot.CreateSubKey(rKey2);

						try
						{

							// A matching code is stored in the second key and the dialog closes
							// with OK.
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

						// This allows 0 to 2 days since the stored day. Stored on day 10: day 12
						// gives 2 and passes, day 13 gives 3 and fails, and day 1 of a later month
						// gives −9 and fails.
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
