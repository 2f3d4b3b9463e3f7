using System.Collections;
using System.Windows.Forms;

namespace GraphLib {
	/// <summary>
	/// Gives each menu item the label of its key in a language table
	/// <para lang="ja">メニューの表示言語を設定するコマンド</para>
	/// </summary>
	public class SetMenuLanguageCommand : Command {
		private Menu.MenuItemCollection menuItems;
		private Hashtable languageSetting;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="menuItems">menu items whose text is the key</param>
		/// <param name="languageSetting">labels by key</param>
		public SetMenuLanguageCommand(Menu.MenuItemCollection menuItems, Hashtable languageSetting) {
			this.menuItems = menuItems;
			this.languageSetting = languageSetting;
		}

		/// <summary>
		/// Sets the labels of the items and of their sub-items; items the table lacks stay
		/// </summary>
		/// <returns>null</returns>
		public Hashtable execute() {
			foreach(MenuItem item in this.menuItems) {
				// Items whose text is not a key keep their text.
				if(this.languageSetting.ContainsKey(item.Text)) {
					// The text becomes the label, so running again looks up the label as a key.
					item.Text = (string)this.languageSetting[item.Text];
				}
				// Recurses for every item, translated or not, so nested submenus are reached at
				// any depth.
				new SetMenuLanguageCommand(item.MenuItems, this.languageSetting).execute();
			}
			return null;
		}
	}
}
