/*
 * Owner-drawn menu item with its own layout. Each item is measured at a fixed 17-pixel height and
 * the width the caller gives. Drawing fills the background from x 18, writes the text 19 pixels in
 * with hotkey underlines and one tab stop, then places the optional icon in the left strip.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;

namespace Telvovik {
	/// <summary>
	/// Provides a menu item that can display an icon.
	/// </summary>
	public class IconMenuItem : MenuItem {
		private Image			icon;
		private int				itemWidth;
		private int				tabWidth;


		/// <summary>
		/// Setting OwnerDraw makes Windows Forms call OnMeasureItem and OnDrawItem below instead of
		/// drawing the item itself.
		/// </summary>
		public IconMenuItem(string text, Shortcut shortcut, Image Icon, int ItemWidth, int TabWidth, EventHandler onClick) : base(text, onClick, shortcut) {
			base.OwnerDraw	= true;
			icon			= Icon;
			itemWidth		= ItemWidth;
			tabWidth		= TabWidth;
		}


		public Image Icon {
			get { return icon; }
			set { icon = value; }
		}


		protected override void OnMeasureItem(MeasureItemEventArgs e) {
			base.OnMeasureItem(e);
			// The height is fixed whatever the font, so the icon and text must fit in 17 pixels.
			e.ItemHeight	= 17;
			e.ItemWidth		= itemWidth;
		}


		protected override void OnDrawItem(DrawItemEventArgs e) {
			base.OnDrawItem(e);
			
			// The fill starts at x 18 rather than at e.Bounds.Left, so the strip on the left keeps
			// the menu's own background behind the icon.
			Rectangle itemRect = new Rectangle(18, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height);
			Brush itemBrush;
			
			if((e.State & DrawItemState.Selected) != 0) {
				itemBrush = new SolidBrush(e.BackColor);
				e.Graphics.FillRectangle(itemBrush, itemRect);
				itemBrush.Dispose();
			}
			else {
				// SystemBrushes.Menu is a shared system brush, so it is not disposed, unlike the
				// brush made for the selected state.
				itemBrush = SystemBrushes.Menu;
				e.Graphics.FillRectangle(itemBrush, itemRect);
			}

			itemBrush = new SolidBrush(e.ForeColor);
			StringFormat itemFormat = new StringFormat();
			itemFormat.HotkeyPrefix = HotkeyPrefix.Show;
			// Text after a tab, such as a shortcut, starts tabWidth pixels after the text origin;
			// with tabWidth 100, "&Open\tCtrl+O" puts "Ctrl+O" 119 pixels from the left edge.
			itemFormat.SetTabStops(tabWidth, new float[] {0});


			e.Graphics.DrawString(this.Text, e.Font, itemBrush, e.Bounds.Left + 19, e.Bounds.Top + 1, itemFormat);
				
			itemBrush.Dispose();
			itemBrush		= null;
			itemFormat.Dispose();
			itemFormat		= null;

			// The icon is drawn last, over the unfilled strip at the item's top-left corner.
			if(icon != null) e.Graphics.DrawImage(icon, e.Bounds.Left+1, e.Bounds.Top);
		}
	}
}
