using System;
using System.IO;

namespace Telvovik
{
	/// <summary>
	/// One engine or icon file of the album (lite and main engine scripts, base stylesheet and
	/// icons). The source is copied into the preview engine folder under a unique name as soon as
	/// it is set, and Save copies that preview copy into the output engine folder.
	/// </summary>
	public class AlbumEngineFile
	{
		private Album album;								// album that owns the file
		private string extension;							// extension of the preview copy
		private string sourcePath = "";						// full path of the source file
		private string outputName = "";						// name in the output engine folder
		private string previewName = "";					// name in the preview engine folder
		public int Bytes;									// byte length of the preview copy

		public AlbumEngineFile(Album album, string extension)
		{
			this.album = album;
			this.extension = extension;
		}

		public string SourcePath
		{
			get
			{
				return sourcePath;
			}
			set
			{
				// The same path again keeps the current preview copy.
				if (value != sourcePath)
				{
					sourcePath = value;
					Delete();
					Bytes = 0;
					previewName = "";

					if (sourcePath != "")
					{
						try
						{
							previewName = Path.ChangeExtension(album.Settings.UniqueString(), extension);
							FileInfo copy = new FileInfo(Path.Combine(album.PreviewEngineFolder.FullName, previewName));
							File.Copy(sourcePath, copy.FullName, true);
							Bytes = (int)copy.Length;
						}
						catch {}
					}
				}
			}
		}

		public string OutputName
		{
			get
			{
				return outputName;
			}
			set
			{
				outputName = Album.getInternetFilename(value, album.Settings.ResourceFilenameSafe,
					album.Settings.ResourceFilenameCase, album.Settings.ResourceExtensionCase);
			}
		}

		public string PreviewName
		{
			get
			{
				return previewName;
			}
		}

		public string Save(ref string OverwriteMode)		// copy the preview copy into the output engine folder
		{
			// An empty slot saves nothing; Validate warns about it.
			if (sourcePath == "")
			{
				return "";
			}

			try
			{
				return album.CopyFile("Engine File", ref OverwriteMode, Path.Combine(album.PreviewEngineFolder.FullName, previewName), Path.Combine(album.OutputEngineFolder.FullName, outputName));
			}
			catch (Exception E)
			{
				return "Invalid engine file output name: " + outputName + ": " + E.Message;
			}
		}

		public void Delete()								// remove the preview copy
		{
			try
			{
				if (previewName != "")
				{
					File.Delete(Path.Combine(album.PreviewEngineFolder.FullName, previewName));
				}
			}
			catch {}
		}
	}
}
