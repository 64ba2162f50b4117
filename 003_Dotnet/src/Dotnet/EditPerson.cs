/*
 * Same participant dialog as CreateNewPerson; only the window title differs.
 */
using System.Windows.Forms;

namespace DotNet
{
  public class EditPerson : CreateNewPerson
  {
    public EditPerson()
     : base()
    {
      Text = "Изменить Участника";
    }
  }

}
