/*
 * Builds a fixed-size, screen-centered dialog frame with Cancel at the left and Ok at the right
 * along the bottom edge; derived dialogs place their own controls above y=240.
 */
using System.Drawing;
using System.Windows.Forms;
//Базовый класс для диалогов (наследуется Create, Edit, List)
namespace DotNet
{
 public class ChooseDialog : Form
 {
 
   private Button btnOk;
   private Button btnCancel;
   public ChooseDialog( )
   {
     Size = new Size(400, 300);
     StartPosition = FormStartPosition.CenterScreen;
     FormBorderStyle = FormBorderStyle.FixedDialog;
     MaximizeBox = false;
     ShowInTaskbar = false;
    
     btnOk = new Button();
     btnOk.Location = new Point(300, 240);
     btnOk.Size = new Size(80, 25);
     // Clicking a button with a DialogResult set gives the form that result, which closes it when
     // it was opened with ShowDialog.
     btnOk.DialogResult = DialogResult.OK;
     btnOk.Text = "Ok";
     btnOk.FlatStyle = FlatStyle.Flat;
     btnOk.Parent = this;

     btnCancel = new Button();
     btnCancel.Location = new Point(20, 240);
     btnCancel.Size = new Size(80, 25);
     btnCancel.DialogResult = DialogResult.Cancel;
     btnCancel.Text = "Cancel";
     btnCancel.FlatStyle = FlatStyle.Flat;
     btnCancel.Parent = this;


   }

 }

}
