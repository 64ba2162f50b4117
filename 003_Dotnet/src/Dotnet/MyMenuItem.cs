/*
 * Menu item that stores a status bar string alongside its caption; this class itself never
 * displays it.
 */
using System.Windows.Forms;

namespace DotNet
{
 public class MyMenuItem : MenuItem
 {
   string sStatusBarText;

   public MyMenuItem() : base()
   {}
   public MyMenuItem(string sText) 
      : base(sText)
   {}

   public string StatusBarText
   {
     set { sStatusBarText = value; }
     get { return sStatusBarText; }
   }
 }
}
