/*
 * Loads images and icons embedded in the running assembly, finding each by a manifest resource
 * name made from a fixed prefix plus the lowercased file name.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace Setup 
{
	internal class ResourceFiles
	{
		public static Image GetResourceImage(string fileName)
		{
			Assembly myAssembly = Assembly.GetExecutingAssembly();
			// The file name is lowercased, so "Logo.PNG" is looked up as "Uninstall.logo.png" and
			// the embedded resource must carry that lowercase name.
			Stream imageStream   = myAssembly.GetManifestResourceStream("Uninstall."+fileName.ToLower());

			return new Bitmap(imageStream);
		}
		public static Icon GetResourceIcon(string fileName)
		{
			Assembly myAssembly = Assembly.GetExecutingAssembly();
			Stream iconStream   = myAssembly.GetManifestResourceStream("Uninstall."+fileName.ToLower());

			return new Icon(iconStream);		
		}
	}
}
