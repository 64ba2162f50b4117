/*
 * Shows names in a top-docked list box; the box is 230 pixels high, which keeps the inherited
 * buttons at y=240 visible; callers clear it with RemoveAll and refill it with AddItem.
 */
using System.Drawing;
using System.Windows.Forms;
namespace DotNet
{
public class ListDialog : ChooseDialog
 {
  ListBox lbx;
  public ListDialog()
   {
     lbx = new ListBox();
     lbx.Dock = DockStyle.Top;
     lbx.Size = new Size(400, 230);
     lbx.Font = new Font(FontFamily.GenericSansSerif, 12);
     lbx.Parent = this;

   }
   public void AddItem(string Name)
    { lbx.Items.Add(Name); }
   public void RemoveAll()
    {  lbx.Items.Clear(); }
 }
}
