/*
 * Builds a CRecordFilter tree from an XML filter configuration. CreateRecordFilter turns each
 * child of the XML root element into a flat array of CRecordFilterOperation entries, taking each
 * entry's node level from its ParentNodePath. It then resets CRecordFilter.CurrentNodeLevel to 1
 * and hands the array, with a start index of zero, to the CRecordFilter constructor. An empty XML
 * string yields a filter holding only the root.
 */
using System;
using System.Xml;

namespace Telvizo.DalteTro.Console {
	/// <summary>
	/// Summary description for RecordFilterHelper.
	/// Creates Record filter object based on the XML Config for record filter.
	/// </summary>
	public class CRecordFilterHelper {
		private CRecordFilterOperation[] arrRecFilOp;
		public static CRecordFilter CreateRecordFilter( string xml, DateTime reportStartTime )	{
			if( xml.Length == 0 ) {
				return new CRecordFilter( ref reportStartTime ); // creating filter with only root
			}

			CRecordFilterHelper	filterHelper = new CRecordFilterHelper();
			filterHelper.GetAllFilRecOp( xml, ref reportStartTime );
			// This level is static and so shared by every build; it is set back to the root level
			// before the array constructor runs.
			CRecordFilter.CurrentNodeLevel = 1;	// (root)
			int		i=0;
			CRecordFilter	filter = new CRecordFilter( ref filterHelper.arrRecFilOp, ref i );
			return filter;
		}

		private CRecordFilterHelper() {}

		private void GetAllFilRecOp( string xml, ref DateTime ReportStartTime ) {
			XmlDocument	doc = new XmlDocument();
			doc.LoadXml( xml );
			XmlElement	root = doc.DocumentElement;

			// There is one operation per child node, kept in document order, and the first one is
			// expected to be the root.
			arrRecFilOp =  new CRecordFilterOperation[root.ChildNodes.Count];

			for( int i = 0; i < root.ChildNodes.Count; i++ ) {
				arrRecFilOp[i] = new CRecordFilterOperation( ref ReportStartTime );

				XmlNode	node = root.ChildNodes[i];
				if( i==0 ) {
					// A non-root first element is only logged, and parsing goes on.
					if( node["IsRoot"].InnerText != "True" ) {
						CDebugLogger.WriteDebugLog( "CRecordFilterHelper|GetAllFilRecOp| Abourting, because first element is not root. XML: " + xml, DebugLevel.Error );
					}
				}

				int	iNodeLevel = ParseNodeLevel( node["ParentNodePath"].InnerText );
				arrRecFilOp[i].NodeLevel = iNodeLevel;

				if( node["IsLeaf"].InnerText == "True" ) {
					arrRecFilOp[i].IsLeaf = true;
					// Leaf node
					arrRecFilOp[i].Property = node["ColumnName"].InnerText;
					arrRecFilOp[i].Compare_type = (FILTER_COMPARE_TYPE)int.Parse( node["OperatorIndex"].InnerText ); // OperatorIndex contains an enum as sign
					// TimeFilter wins over a value set. If neither is present, StringValue and
					// Property_type keep their constructed values.
					XmlNode nodeTimeFilter = node.SelectSingleNode( "TimeFilter" );
					if( nodeTimeFilter != null ) {
						arrRecFilOp[i].StringValue = node["TimeFilter"].InnerText;
						arrRecFilOp[i].Property_type = PROPERTY_TYPES.TIME;
					} else if( node["IsValueSet"].InnerText == "True" ) {
						arrRecFilOp[i].StringValue = node["Values"].FirstChild.InnerText;
						arrRecFilOp[i].Property_type = (PROPERTY_TYPES)int.Parse( node["PropertyType"].InnerText );
					}
					arrRecFilOp[i].Operation = FILTER_OPERATIONS.EVAL;		// default for leaf node
				} else {
					arrRecFilOp[i].IsLeaf = false;
					// Branch node
					switch( int.Parse( node["BranchOperation"].InnerText ) ) {
						case 0:
							arrRecFilOp[i].Operation = FILTER_OPERATIONS.AND;
							break;
						case 1:
							arrRecFilOp[i].Operation = FILTER_OPERATIONS.OR;
							break;
						case 2:
							arrRecFilOp[i].Operation = FILTER_OPERATIONS.NOT;
							break;
					}
				}
			}
		}

		private int ParseNodeLevel( string nodepath ) {
			// returns the number of the $ signs in the nodepath + 1 (for tip)
			// removing string after last $
			int	indexStart = nodepath.IndexOf("$");
			int	indexEnd = nodepath.LastIndexOf("$");
			int tipNodeLevel = 0;

			// This takes the text from the first to the last "$", inclusive. For "x$1$2" that is
			// "$1$", of length 3, so the level is (3+1)/2 = 2. A single "$" gives 1.
			string	tmpStr = nodepath.Substring( indexStart, indexEnd-indexStart+1 );

			if( tmpStr.Length == 1 )
				tipNodeLevel = 1;
			else
				tipNodeLevel = (tmpStr.Length+1 )/2;
			return tipNodeLevel;
		}
	}
}
