/*
 * Toolbar button holding a menu item reference; Menu stays null until set.
 */
using System.Windows.Forms;

namespace DotNet
{
 public class MyToolBarButton : ToolBarButton
 {
   MyMenuItem menu;

   public MyToolBarButton()
   : base()
   {}

   public MyMenuItem Menu
   {
     set { menu = value; }
     get { return menu; }
   }    

 }
}
