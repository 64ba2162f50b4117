/*
 * Checks the property rules of the participant dialog and the list dialog; each form is built and
 * disposed by a using declaration, and its values are read back through the dialog's own
 * properties or its single ListBox.
 */
using System.Linq;
using System.Windows.Forms;
using DotNet;
using Xunit;

namespace Tests
{
	// Rules of the participant dialogs; the forms are created but not shown.
	public class PersonDialogsTests
	{
		[Fact]
		public void NumberIsTheFirstCheckedBoxAndIgnoresValuesOutOfRange()
		{
			using var dlg= new CreateNewPerson();
			Assert.Equal(0,dlg.Number);
			// The assertions require 4 then 2 to leave 2, and setting 3, 0, 5 or -1 to leave 2 as
			// well; the dialog itself starts at 0.
			dlg.Number= 4;
			dlg.Number= 2;
			Assert.Equal(2,dlg.Number);
			dlg.Number= 3;
			Assert.Equal(2,dlg.Number);
			dlg.Number= 0;
			dlg.Number= 5;
			dlg.Number= -1;
			Assert.Equal(2,dlg.Number);
		}

		[Fact]
		public void SexIsTheCheckedCaptionAndUnknownValuesLeaveIt()
		{
			using var dlg= new CreateNewPerson();
			Assert.Equal("Мужской",dlg.Sex);
			dlg.Sex= "Женский";
			Assert.Equal("Женский",dlg.Sex);
			// Captions match case-sensitively, so the lowercase form is ignored, and null is
			// ignored too.
			dlg.Sex= "женский";
			dlg.Sex= null;
			Assert.Equal("Женский",dlg.Sex);
		}

		[Fact]
		public void ListDialogKeepsItemsInOrderWithDuplicatesUntilRemoveAll()
		{
			using var dlg= new ListDialog();
			var items= dlg.Controls.OfType<ListBox>().Single().Items;
			dlg.AddItem("Anna");
			dlg.AddItem("Ivan");
			dlg.AddItem("Anna");
			Assert.Equal(new[]{"Anna","Ivan","Anna"},items.Cast<string>());
			dlg.RemoveAll();
			Assert.Empty(items);
		}
	}
}
