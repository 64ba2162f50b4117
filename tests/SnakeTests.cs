/*
 * Tests for the Snake game in MyForm and the code check in Register, driven through reflection on
 * their private members. Set writes the snake, brushes and food straight into MyForm's fields.
 * Tick and Key then call the timer's and the form's own event methods, and Get reads the results
 * back. Each Register case runs in a fresh application domain whose registry folder is temporary.
 * Inside it, a timer closes every message box and counts them, so each case reduces to a string:
 * the dialog result followed by the number of boxes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DotNet;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
	// The Snake game's rules, driven through MyForm's own timer and key events, and the Register dialog's code check.
	public class SnakeTests
	{
		/// <summary>
		/// Reaches instance members that aren't public; static members would not be found with
		/// these flags.
		/// </summary>
		const BindingFlags Private= BindingFlags.NonPublic|BindingFlags.Instance;

		/// <summary>
		/// A misspelt field name makes GetField return null, so the call throws
		/// NullReferenceException instead of failing an assertion.
		/// </summary>
		static object Get(object o,string field)=> o.GetType().GetField(field,Private).GetValue(o);
		static void Set(object o,string field,object value)=> o.GetType().GetField(field,Private).SetValue(o,value);
		/// <summary>
		/// Invoking the protected OnTick raises the Tick handlers at once as one game step, without
		/// waiting for the interval.
		/// </summary>
		static void Tick(MyForm form)=> typeof(Timer).GetMethod("OnTick",Private).Invoke(Get(form,"timer"),new object[]{EventArgs.Empty});
		/// <summary>
		/// Calls OnKeyDown directly, so the form's key handling runs without focus or a message
		/// loop.
		/// </summary>
		static void Key(MyForm form,Keys key)=> typeof(Control).GetMethod("OnKeyDown",Private).Invoke(form,new object[]{new KeyEventArgs(key)});
		/// <summary>
		/// Grid cells are 16 pixels square; for example, Cell(5,5) is the rectangle at (80,80), 16
		/// wide and 16 high.
		/// </summary>
		static Rectangle Cell(int x,int y)=> new Rectangle(x*16,y*16,16,16);
		/// <summary>
		/// Every element of arrBody must be a Rectangle, or ToArray throws InvalidCastException.
		/// </summary>
		static Rectangle[] Body(MyForm form)=> (Rectangle[])((ArrayList)Get(form,"arrBody")).ToArray(typeof(Rectangle));

		// A snake of the given cells (head first) with the food far from it.
		static void Place(MyForm form,params Rectangle[] body)
		{
			Set(form,"arrBody",new ArrayList(body));
			// One brush entry per body cell keeps arrBrush as long as arrBody.
			Set(form,"arrBrush",new ArrayList(Array.ConvertAll(body,r=> (object)1)));
			Set(form,"rFood",new[]{Cell(29,19),Cell(28,19),Cell(27,19)});
		}

		[Fact]
		public void SnakeMovesOneCellATickAndTurnsWithTheArrowKeys()
		{
			using var form= new MyForm();
			Place(form,Cell(5,5),Cell(4,5),Cell(3,5));
			Tick(form);
			Assert.Equal(new[]{Cell(6,5),Cell(5,5),Cell(4,5)},Body(form));
			Key(form,Keys.Up);
			Tick(form);
			Assert.Equal(new[]{Cell(6,4),Cell(6,5),Cell(5,5)},Body(form));
			// 0 vertical, 1 horizontal: the piece each move laid down.
			Assert.Equal(new object[]{0,1,1},((ArrayList)Get(form,"arrBrush")).ToArray());
		}

		[Fact]
		public void EatingFoodGrowsTheSnakeAndPutsNewFoodOnAFreeCellOfTheField()
		{
			using var form= new MyForm();
			Place(form,Cell(5,5),Cell(4,5),Cell(3,5));
			var food= (Rectangle[])Get(form,"rFood");
			// food is the field's own array, so this write puts food on (6,5), directly ahead of
			// the head.
			food[1]= Cell(6,5);
			Tick(form);
			Assert.Equal(new[]{Cell(6,5),Cell(5,5),Cell(4,5),Cell(3,5)},Body(form));
			Assert.True((bool)Get(form,"bGameRunning"));
			var rField= (Rectangle)Get(form,"rField");
			Assert.True(rField.Contains(food[1]));
			Assert.DoesNotContain(food[1],Body(form));
			// After new food is placed, the three food rectangles must still be distinct.
			Assert.Equal(3,new System.Collections.Generic.HashSet<Rectangle>(food).Count);
		}

		[Fact]
		public void HittingTheEdgeEndsTheGameAndAnArrowKeyStartsANewOne()
		{
			using var form= new MyForm();
			// The head sits in column 29, and the assertions expect one more step right to hit the
			// edge, leaving the body unmoved.
			Place(form,Cell(29,5),Cell(28,5),Cell(27,5));
			Tick(form);
			Assert.False((bool)Get(form,"bGameRunning"));
			Assert.False(((Timer)Get(form,"timer")).Enabled);
			Assert.Equal(new[]{Cell(29,5),Cell(28,5),Cell(27,5)},Body(form));
			Key(form,Keys.Down);
			Assert.True((bool)Get(form,"bGameRunning"));
			Assert.True(((Timer)Get(form,"timer")).Enabled);
			Assert.Equal(4,Body(form).Length);
		}

		[Fact]
		public void RunningIntoItsOwnBodyEndsTheGameButTheCellItsTailLeavesIsFree()
		{
			using var form= new MyForm();
			// The body forms a square, so moving down puts the head on (5,6), the cell the tail
			// leaves in the same step.
			Place(form,Cell(5,5),Cell(6,5),Cell(6,6),Cell(5,6));
			Key(form,Keys.Down);
			Tick(form);
			Assert.True((bool)Get(form,"bGameRunning"));
			Assert.Equal(new[]{Cell(5,6),Cell(5,5),Cell(6,5),Cell(6,6)},Body(form));
			// With a fifth cell, (5,6) is no longer the tail, and the direction set by Down still
			// holds for this tick.
			Place(form,Cell(5,5),Cell(6,5),Cell(6,6),Cell(5,6),Cell(4,6));
			Tick(form);
			Assert.False((bool)Get(form,"bGameRunning"));
		}

		// Runs in its own application domain with Mono's registry in a new temporary folder, so that
		// no key of the check is left behind: enters the code, clicks OK and answers each message box.
		public class RegisterRun : MarshalByRefObject
		{
			public string Ok(string code,int installDay)
			{
				// An install day of 0 writes no key, which is the first-run case.
				if (installDay!=0)
					using (var key= Registry.ClassesRoot.CreateSubKey("zipping")) key.SetValue(null,installDay*DateTime.Now.Year*1988);
				using var dlg= new Register();
				((TextBox)Get(dlg,"txtCode")).Text= code;
				int boxes= 0;
				using var timer= new Timer{ Interval= 50 };
				// Copying OpenForms first avoids changing the live collection while closing forms.
				timer.Tick+= (s,e)=> { foreach (Form f in new ArrayList(Application.OpenForms)) if (f!=dlg) { boxes++; f.Close(); } };
				timer.Start();
				// The click opens its message boxes modally; this timer keeps firing inside their
				// message loops and closes them.
				typeof(Register).GetMethod("btnOk_Click",Private).Invoke(dlg,new object[]{null,EventArgs.Empty});
				return dlg.DialogResult+" "+boxes;
			}
		}

		static string Ok(string code,int installDay=0)
		{
			string dir= Path.Combine(Path.GetTempPath(),Path.GetRandomFileName()), old= Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH",dir);
			// The variable is set before the domain exists, and the domain takes this domain's
			// setup so it loads the same assemblies.
			var domain= AppDomain.CreateDomain("Register",null,AppDomain.CurrentDomain.SetupInformation);
			try
			{
				var run= (RegisterRun)domain.CreateInstanceAndUnwrap(typeof(RegisterRun).Assembly.FullName,typeof(RegisterRun).FullName);
				return run.Ok(code,installDay);
			}
			finally
			{
				// The domain is unloaded before the variable is restored and the folder deleted.
				AppDomain.Unload(domain);
				Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH",old);
				if (Directory.Exists(dir)) Directory.Delete(dir,true);
			}
		}

		[Fact]
		public void OnTheFirstRunAnyCodeOpensTheGameAfterAReminder()
		{
			Assert.Equal("OK 1",Ok("12345"));
		}

		[Fact]
		public void TextThatIsNoNumberKeepsTheDialogOpenAndZeroCancels()
		{
			Assert.Equal("None 1",Ok("abc"));
			Assert.Equal("Cancel 0",Ok("0"));
		}

		[Fact]
		public void ACodeThreeDaysAfterTheInstallDayCancels()
		{
			// 2000000000/1988/1988 is 506, which matches no install day. The install day is three days
			// before today, or three days after it in a month's first three days.
			int today= DateTime.Now.Day;
			Assert.Equal("Cancel 2",Ok("2000000000",today>3 ? today-3 : today+3));
		}
	}
}
