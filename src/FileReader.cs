using UnityEngine;
using System.IO;
using System.Collections;

public class FileReader {
	/// <summary>
	/// Returns the lines under the first line that starts with [tag] in Resources/Configs/fileName,
	/// stopping at the next line that starts with [.
	/// </summary>
	public static string[] GetLines(string fileName, string tag)
	{
		ArrayList list = new ArrayList();
		string line;
		TextAsset asset = (TextAsset)Resources.Load("Configs/"+fileName, typeof(TextAsset));
		
		StringReader reader = new StringReader(asset.text);
		
		string textToLookup = "["+tag+"]";
		bool startReading = false;
		
		while ((line = reader.ReadLine()) != null)
		{
			// Ignore empty lines and comment lines.
			if(!line.StartsWith("//") && line.Trim().Length != 0)
			{
				if(startReading)
				{
					// A line starting with [ ends the section, so sections must not nest.
					if(line.StartsWith("["))
						break;
						
					if(line.Length >0) 
						list.Add(line);
				}
				else if(line.StartsWith(textToLookup))
				{
					startReading = true;
				}
			}
		}
		reader.Close();
		
		// Return the lines found, or an empty array if there are none
		if(list.Count > 0)
			return (string[]) list.ToArray(typeof(string));
		else
			return new string[0];
	}
}
