// Stand-in for the PListManager helper script (own replacement): reads an XML property list into Hashtables.
// dict -> Hashtable, array -> ArrayList, string, integer -> int, real -> float, true/false -> bool, date -> DateTime, data -> byte[].
using System;
using System.Collections;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;

public static class PListManager
{
	/// <summary>Adds the entries of the list's top dict to table; false if the text is no property list.</summary>
	public static bool LoadPlistFromText(string text, ref Hashtable table)
	{
		XElement root;
		try
		{
			root = XDocument.Parse(text, LoadOptions.PreserveWhitespace).Root;
		}
		catch (XmlException)
		{
			return false;
		}
		XElement dict = root.Name.LocalName == "dict" ? root : root.Element("dict");
		if (dict == null)
			return false;
		foreach (DictionaryEntry e in (Hashtable)Read(dict))
			table[e.Key] = e.Value;
		return true;
	}

	private static object Read(XElement e)
	{
		switch (e.Name.LocalName)
		{
			case "dict":
				Hashtable h = new Hashtable();
				string key = null;
				foreach (XElement c in e.Elements())
				{
					if (c.Name.LocalName == "key")
						key = c.Value;
					else
						h[key] = Read(c);
				}
				return h;
			case "array":
				ArrayList a = new ArrayList();
				foreach (XElement c in e.Elements())
					a.Add(Read(c));
				return a;
			case "integer": return int.Parse(e.Value.Trim(), CultureInfo.InvariantCulture);
			case "real": return float.Parse(e.Value.Trim(), CultureInfo.InvariantCulture);
			case "true": return true;
			case "false": return false;
			case "date": return DateTime.Parse(e.Value.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
			case "data": return Convert.FromBase64String(e.Value.Trim());
			default: return e.Value;
		}
	}
}
