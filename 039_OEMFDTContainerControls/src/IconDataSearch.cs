using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace OEMFDTContainer.Controls
{
	/// <summary>
	/// Utility class to get icons.
	/// The GetImageIndex function delivers the icon index of the icon in the image list.
	/// If no icon is found, -1 is returned.
	/// </summary>
	internal class IconDataSearch
	{
		private class IconData
		{
			#region internals

			internal IconData(string file, int index)
			{
				m_file = file;
				m_index = index;
			}

			#endregion

			#region Properties

			internal string File
			{
				get { return m_file; }
			}

			internal int Index
			{
				get { return m_index; }
			}

			#endregion

			#region privates

			private string m_file;
			private int m_index;

			#endregion
		}

		/// <summary>
		/// Entries map icon file paths to image indexes. Paths are compared as exact strings, so a
		/// different case or a relative path loads the same file again.
		/// </summary>
		private ArrayList m_externalIcons;
		private ImageList m_stdImageList;


		/// <summary>
		/// This will construct the IconDataSearch class object
		/// </summary>
		/// <param name="list">The image list to which loaded icons are added.</param>
		public IconDataSearch(ImageList list)
		{
			m_stdImageList = list;
			m_externalIcons = new ArrayList();
		}

		/// <summary>
		/// This function returns the image index of the icon in the given file. Icons not yet known
		/// are loaded from the file and added to the image list.
		/// <br></br>
		/// If the icon is not found -1 will be returned.
		/// </summary>
		public int GetImageIndex(string iconFile)
		{
			if (iconFile == null || iconFile.Length == 0)
				return -1;

			foreach (IconData data in m_externalIcons)
			{
				if (iconFile == data.File)
					return data.Index;
			}

			// Icon not there, try to load it
			if (!System.IO.File.Exists(iconFile))
				return -1;

			// Only ArgumentException from an unreadable file is caught, and it gives -1. The path
			// is not cached, so the load is retried on the next call.
			try
			{
				int index;
				using (Icon icon = new Icon(iconFile))
				{
					index = m_stdImageList.Images.Count;
					// The image list keeps a copy at its own ImageSize, and the loaded icon is
					// disposed with the using block. The index read before Add is the new image's
					// position, because Add appends.
					m_stdImageList.Images.Add(new Icon(icon, m_stdImageList.ImageSize));
				}
				m_externalIcons.Add(new IconData(iconFile, index));

				return index;
			}
			catch (ArgumentException)
			{
				// Do nothing (don't break the information function)
			}

			return -1;
		}

		/// <summary>
		/// This function returns the image index of the given icon. Icons not yet in the image list
		/// are added to it.
		/// <br></br>
		/// If no icon is given -1 will be returned.
		/// </summary>
		public int GetImageIndex(Icon deviceIcon)
		{
			if (deviceIcon == null)
				return -1;			

			// Icons are keyed by the instance hash code. The same Icon object reuses its image,
			// while separate objects with equal pictures each add one.
			int key = deviceIcon.GetHashCode();
			int index = m_stdImageList.Images.IndexOfKey(key.ToString(System.Globalization.CultureInfo.InvariantCulture));

			if (index >= 0)
				return index;

			// Icon possibly not there, try to load it
			index = m_stdImageList.Images.Count;
			m_stdImageList.Images.Add(key.ToString(System.Globalization.CultureInfo.InvariantCulture), new Icon(deviceIcon, m_stdImageList.ImageSize));

			return index;
		}
	}
}
