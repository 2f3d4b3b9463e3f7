/*
 * Starts the fixture environment and checks that menu keys become English labels, both through the
 * language command on a hand-built menu and in the main window.
 */
using System.Collections;
using System.Windows.Forms;
using Graph;
using GraphLib;
using Xunit;

namespace GraphTests
{
	public class StartTests
	{
		[Fact]
		public void MenuLabelsComeFromTheLanguageFileThatGraphIniNames()
		{
			Hashtable table = Fixtures.Start();
			MainMenu menu = new MainMenu(new MenuItem[] {
				new MenuItem("file", new MenuItem[] { new MenuItem("file_open"), new MenuItem("-"), new MenuItem("file_exit") }),
				new MenuItem("help") });

			// The command swaps each key such as file_open for its label from the languageSetting
			// table and leaves the separator as it is.
			new SetMenuLanguageCommand(menu.MenuItems, (Hashtable)table["languageSetting"]).execute();

			Assert.Equal("&File", menu.MenuItems[0].Text);
			Assert.Equal("&Open...", menu.MenuItems[0].MenuItems[0].Text);
			Assert.Equal("-", menu.MenuItems[0].MenuItems[1].Text);
			Assert.Equal("E&xit", menu.MenuItems[0].MenuItems[2].Text);
			Assert.Equal("&Help", menu.MenuItems[1].Text);
		}

		[Fact]
		public void MainWindowOpensWithTheEnglishMenu()
		{
			Fixtures.Start();
			using (ParentForm1 form = new ParentForm1())
			{
				form.Show();
				// Lets the window finish loading before its title and menu are read.
				Application.DoEvents();
				Assert.Equal("FRA Data Display Software", form.Text);
				Assert.Equal("&Device", form.Menu.MenuItems[1].Text);
				Assert.Equal("&Connection...", form.Menu.MenuItems[1].MenuItems[1].Text);
				form.Close();
			}
		}
	}
}
