using System;
using System.Collections;
using System.Xml;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// An event view: title, file and grouping fields (DBFields, keyed by GroupLevel from 1),
	/// with its own copy of the common settings. Stored as views\&lt;FileName&gt;.xml.
	/// </summary>
	public class CViewDetails
	{
		public string Title = "";
		public string Description = "";
		public string FileName = "";
		public SortedList DBFields = new SortedList();
		public CViewCommonSettings CommonSettings;

		public void read(string path)
		{
			XmlTextReader reader = new XmlTextReader(path);
			try
			{
				DBFields.Clear();
				reader.MoveToContent();
				reader.ReadStartElement("View");
				Title = reader.ReadElementString("Title");
				Description = reader.ReadElementString("Description");
				FileName = reader.ReadElementString("FileName");
				bool empty = reader.IsEmptyElement;
				reader.ReadStartElement("Fields");
				while (!empty && reader.IsStartElement("Field"))
				{
					CDatabaseField fld = new CDatabaseField();
					fld.Name = reader.GetAttribute("Name");
					fld.DisplayName = reader.GetAttribute("DisplayName");
					fld.DataType = reader.GetAttribute("DataType");
					fld.GroupLevel = int.Parse(reader.GetAttribute("GroupLevel"));
					fld.SortOrder = reader.GetAttribute("SortOrder");
					fld.MaxNodes = int.Parse(reader.GetAttribute("MaxNodes"));
					fld.Filter = reader.GetAttribute("Filter");
					fld.ParentView = this;
					DBFields[fld.GroupLevel] = fld;
					reader.Skip();
				}
				if (!empty)
					reader.ReadEndElement();
				CommonSettings = new CViewCommonSettings();
				CommonSettings.read(reader, true);
			}
			finally
			{
				reader.Close();
			}
		}

		public void write(string path)
		{
			XmlTextWriter writer = new XmlTextWriter(path, System.Text.Encoding.UTF8);
			try
			{
				writer.Formatting = Formatting.Indented;
				writer.WriteStartDocument();
				writer.WriteStartElement("View");
				writer.WriteElementString("Title", Title);
				writer.WriteElementString("Description", Description);
				writer.WriteElementString("FileName", FileName);
				writer.WriteStartElement("Fields");
				foreach (CDatabaseField fld in DBFields.Values)
				{
					writer.WriteStartElement("Field");
					writer.WriteAttributeString("Name", fld.Name);
					writer.WriteAttributeString("DisplayName", fld.DisplayName);
					writer.WriteAttributeString("DataType", fld.DataType);
					writer.WriteAttributeString("GroupLevel", fld.GroupLevel.ToString());
					writer.WriteAttributeString("SortOrder", fld.SortOrder);
					writer.WriteAttributeString("MaxNodes", fld.MaxNodes.ToString());
					writer.WriteAttributeString("Filter", fld.Filter);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
				CommonSettings.write(writer, true);
				writer.WriteEndElement();
				writer.WriteEndDocument();
			}
			finally
			{
				writer.Close();
			}
		}
	}
}
