using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DotNet;

// Example of the participant dialogs: the menu item, and the toolbar button linked to it, open CreateNewPerson;
// on OK its fields go into a Person and a MyListViewItem, ListDialog lists the names, and EditPerson opens
// filled from the Person; on its OK the edited fields go back into both.
public class PersonDialogsExample : Form
{
	List<Person> persons = new List<Person>();
	ListView view = new ListView();
	StatusBar status = new StatusBar();
	ListDialog list = new ListDialog();

	public PersonDialogsExample()
	{
		Text = "Участники";
		MyMenuItem create = new MyMenuItem("Создать...");
		create.StatusBarText = "Создать нового участника";
		create.Select += (s, e) => status.Text = create.StatusBarText;
		create.Click += CreatePerson;
		Menu = new MainMenu(new MenuItem[] { new MenuItem("Участник", new MenuItem[] { create }) });

		ToolBar bar = new ToolBar();
		bar.Buttons.Add(new MyToolBarButton { Text = "Создать", Menu = create });
		bar.ButtonClick += (s, e) => ((MyToolBarButton)e.Button).Menu.PerformClick();

		view.View = View.List;
		view.Dock = DockStyle.Fill;
		Controls.AddRange(new Control[] { view, bar, status });
	}

	void CreatePerson(object sender, EventArgs e)
	{
		Person person;
		MyListViewItem item;
		using (CreateNewPerson dlg = new CreateNewPerson())
		{
			if (dlg.ShowDialog(this) != DialogResult.OK) return;
			person = new Person { PersonName = dlg.PersonName, Weight = dlg.Weight, Age = dlg.Age, Sex = dlg.Sex, Number = dlg.Number };
			item = new MyListViewItem { Text = dlg.PersonName, PersonName = dlg.PersonName, Weight = dlg.Weight,
																	Age = dlg.Age, Sex = dlg.Sex, Number = dlg.Number };
			view.Items.Add(item);
		}
		persons.Add(person);

		list.RemoveAll();
		foreach (Person p in persons) list.AddItem(p.PersonName);
		list.ShowDialog(this);

		using (EditPerson edit = new EditPerson())
		{
			edit.PersonName = person.PersonName; edit.Weight = person.Weight; edit.Age = person.Age;
			edit.Sex = person.Sex; edit.Number = person.Number;
			if (edit.ShowDialog(this) != DialogResult.OK) return;
			person.PersonName = edit.PersonName; person.Weight = edit.Weight; person.Age = edit.Age;
			person.Sex = edit.Sex; person.Number = edit.Number;
			item.Text = item.PersonName = edit.PersonName; item.Weight = edit.Weight; item.Age = edit.Age;
			item.Sex = edit.Sex; item.Number = edit.Number;
		}
	}

	[STAThread]
	static void Main()
	{
		Application.Run(new PersonDialogsExample());
	}
}
