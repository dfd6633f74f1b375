/*
 * Finds enum registrations in a script file's text and turns each into a documentation stub. Two
 * regex scans are used: one for calls that pass a namespace, a quoted name and an inline field
 * object, and one for dotted-name registerEnum calls whose fields sit in a separate prototype
 * assignment. Each stub has the same layout: a constructor function holding a summary tag and one
 * field tag per field, then the prototype object, then the registration call. Each result is
 * wrapped in a JsEnum whose stub text is fixed at construction and returned by GetVsDocContent.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace DocumentationHelper.ParcerLib
{
	internal class JsEnum : JsObject
	{
		private string _enumAsVsDoc;

		/// <summary>
		/// successive new-line separated lines of the enum's documentation stub
		/// </summary>
		internal string EnumAsVsDoc
		{
			get { return _enumAsVsDoc; }
		}

		/// <summary>
		/// Private, so instances come only from the two scanning methods below.
		/// </summary>
		private JsEnum(string enumAsVsDoc)
		{
			_enumAsVsDoc = enumAsVsDoc;
		}

		#region Public members

		public static List<JsEnum> GetDeclaredEnums(string jsFileContent)
		{
			// Results of the first style come before those of the second, and there is no
			// duplicate check between the two lists.
			List<JsEnum> resultList = GetJQueryDeclaredEnums(jsFileContent);

			//also check for silverlight
			resultList.AddRange(GetMsAjaxDeclaredEnums(jsFileContent));

			return resultList;
		}

		public override string GetVsDocContent()
		{
			return _enumAsVsDoc;
		}

		#endregion

		#region Private members

		/// <summary>
		/// for jQuery controls
		/// </summary>
		private static List<JsEnum> GetJQueryDeclaredEnums(string jsFileContent)
		{
			// The field group is repeated, so every "name : value" pair becomes its own Capture;
			// values may contain only letters, digits and underscores, and at least one field must
			// be present for a match.
			string matchEnumPattern =
				@"\$telerik\.\$\.registerEnum\(\s*" + // '$telerik.$.registerEnum (

				//enum namespace
				@"(?<namespace>Telerik\.Web\.UI[\.\w\d]*)" +
				@"\s*\,\s*" +

				//enum name
				@"[\""\'](?<typeName>\w[\w\d\.]*)[\""\']" +

				@"\s*\,\s*\{" +

				//fields
				@"(\s*(?<field>\w[\w\d]*" +
				@"\s*\:\s*" +
				@"[\w\d]+)\s*\,?)+";

			Regex regex = new Regex(matchEnumPattern);

			MatchCollection enumMatches = regex.Matches(jsFileContent);
			List<JsEnum> enumList = new List<JsEnum>();

			foreach (Match enumMatch in enumMatches)
			{
				StringBuilder enumSB = new StringBuilder();

				// For example, namespace "A.B" and typeName "Mode" give "A.B.Mode".
				string enumName = enumMatch.Groups["namespace"].Value + "." + enumMatch.Groups["typeName"].Value;

				//enum Foo
				enumSB.Append(enumName);
				enumSB.Append(" = function()");
				enumSB.Append(Environment.NewLine);
				enumSB.Append(XmlCommentHelper.OffsetLeft);
				enumSB.Append("{");
				enumSB.Append(Environment.NewLine);
				//enum summary
				enumSB.Append(XmlCommentHelper.GetSummaryTag(String.Empty));
				enumSB.Append(Environment.NewLine);

				//fields
				StringBuilder prototypeSB = new StringBuilder();

				//Foo.prototype = 
				prototypeSB.Append(enumName);
				prototypeSB.Append(".prototype = ");
				prototypeSB.Append(Environment.NewLine);
				prototypeSB.Append("{");
				prototypeSB.Append(Environment.NewLine);

				foreach (Capture fieldCapture in enumMatch.Groups["field"].Captures)
				{
					// The pattern guarantees a colon, so the first piece is the field name.
					string[] tmpResult = fieldCapture.Value.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
					string fieldName = tmpResult[0].Trim();

					enumSB.Append(XmlCommentHelper.GetFieldTag(fieldName));
					enumSB.Append(Environment.NewLine);

					prototypeSB.Append("\t\t");
					prototypeSB.Append(fieldCapture.Value.Trim());
					prototypeSB.Append(",");
					prototypeSB.Append(Environment.NewLine);
				}

				// remove the comma after the last field, which stands just before the last new line
				int lastCommaOffset = Environment.NewLine.Length + 1;
				// With a "\r\n" newline the offset is 3, so the character three from the end, the
				// comma after the last field, is removed. The pattern requires at least one field,
				// so a comma is always there.
				prototypeSB.Remove(prototypeSB.Length - lastCommaOffset, 1);

				//};
				prototypeSB.Append("}");

				enumSB.Append(XmlCommentHelper.OffsetLeft);
				enumSB.Append("};");
				enumSB.Append(Environment.NewLine);

				//prototype
				enumSB.Append(prototypeSB);

				enumSB.Append(Environment.NewLine);

				//Telerik.Web.UI.ToolTipAutoCloseDelay.registerEnum("Telerik.Web.UI.ToolTipAutoCloseDelay");
				enumSB.Append(GetEnumRegistration(enumName));
				enumSB.Append(Environment.NewLine);

				enumList.Add(new JsEnum(enumSB.ToString()));
			}

			return enumList;
		}

		/// <summary>
		/// for silverlight controls
		/// </summary>
		private static List<JsEnum> GetMsAjaxDeclaredEnums(string jsFileContent)
		{
			// The whole dotted name before ".registerEnum(" is captured as enumName; the quoted
			// argument, an optional true/false flag and the closing ");" must follow.
			string matchEnumPattern = @"(?<enumName>Telerik\.Web\.UI\.\w[\w\d\.]*)\.registerEnum\(" + // 'Telerik.Web.UI.Grid.Web.Enums.ToolbarImageSetType.registerEnum('

				//enum name
				@"\s*[\'\""][\w\d\.]+[\'\""]\s*" +

				//optional param for registerEnum
				@"(\,\s*((true)|(false)))?" +

				@"\s*\)\s*\;";

			MatchCollection enumMatches = Regex.Matches(jsFileContent, matchEnumPattern);
			StringBuilder enumSB;
			List<JsEnum> enumList = new List<JsEnum>();
			string enumName;

			string objectMatchPattern;
			Match objectMatch;
			string[] partsResult;
			string fieldName;
			foreach (Match enumMatch in enumMatches)
			{
				enumSB = new StringBuilder();
				enumName = enumMatch.Groups["enumName"].Value;

				//DomEvent = function() {
				enumSB.Append(enumName);
				enumSB.Append(" = function()");
				enumSB.Append(Environment.NewLine);
				enumSB.Append(XmlCommentHelper.OffsetLeft);
				enumSB.Append("{");
				enumSB.Append(Environment.NewLine);
				enumSB.Append(XmlCommentHelper.GetSummaryTag(string.Empty));
				enumSB.Append(Environment.NewLine);

				//fields
				// The value takes the spaces on either side of it itself: a \s* beside it would let a
				// prototype that does not match backtrack through every way of splitting them.
				objectMatchPattern =
					enumName + @"\.prototype\s*=\s*\{" +
					@"(\s*(?<field>\w[\w\d]*" +
					@"\s*\:" +
					@"[\w\d\'\""\+\(\)\s*]+)" +
					@"\,?)+\s*\}";

				// If no prototype matches, Success is false, there are no field captures and Value
				// is empty, so the stub gets no field tags and an empty line in place of the
				// prototype.
				objectMatch = Regex.Match(jsFileContent, objectMatchPattern);

				foreach (Capture fieldCapture in objectMatch.Groups["field"].Captures)
				{
					partsResult = fieldCapture.Value.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
					fieldName = partsResult[0].Trim();

					enumSB.Append(XmlCommentHelper.GetFieldTag(fieldName));
					enumSB.Append(Environment.NewLine);
				}

				//  };
				enumSB.Append(XmlCommentHelper.OffsetLeft);
				enumSB.Append("};");
				enumSB.Append(Environment.NewLine);

				// Unlike the first style, the prototype text is copied as written in the source
				// rather than rebuilt.
				enumSB.Append(objectMatch.Value);

				enumSB.Append(Environment.NewLine);

				//registerEnum 
				enumSB.Append(enumMatch.Value.Trim());
				enumSB.Append(Environment.NewLine);

				enumList.Add(new JsEnum(enumSB.ToString()));
			}

			return enumList;
		}

		private static string GetEnumRegistration(string enumFullName)
		{
			// For "A.B.Mode" this yields A.B.Mode.registerEnum("A.B.Mode");
			return String.Format("{0}.registerEnum(\"{0}\");", enumFullName);
		}

		protected override string FileContent
		{
			// The stub text is served by GetVsDocContent, not by this property.
			get { return string.Empty; }
		}

		#endregion
	}
}
