using System;

namespace DocumentationHelper.ParcerLib
{
	/// <summary>
	/// Builds the xml doc comment lines of a documentation stub.
	/// </summary>
	internal static class XmlCommentHelper
	{
		/// <summary>
		/// indent of the stub's braces and comment lines
		/// </summary>
		public const string OffsetLeft = "\t";

		public static string GetSummaryTag(string summary)
		{
			return String.Format("{0}/// <summary>{1}</summary>", OffsetLeft, summary);
		}

		public static string GetFieldTag(string fieldName)
		{
			return String.Format("{0}/// <field name=\"{1}\"></field>", OffsetLeft, fieldName);
		}
	}
}
