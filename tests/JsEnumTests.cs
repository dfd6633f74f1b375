/*
 * Tests that JsEnum.GetDeclaredEnums, followed by GetVsDocContent on each result, turns JavaScript
 * enum registrations into documentation stubs. Each test builds a source string, joins the stubs
 * with the Stubs helper and compares them to lines built by Lines. The expected text shows
 * jQuery-style registerEnum calls rebuilt field by field and MS Ajax prototype blocks copied as
 * written.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace DocumentationHelper.ParcerLib.Tests
{
	public class JsEnumTests
	{
		/// <summary>
		/// the stubs of every enum declared in the source, in the order GetDeclaredEnums returns them
		/// </summary>
		private static string Stubs(string jsFileContent)
		{
			StringBuilder stubsSB = new StringBuilder();
			foreach (JsEnum jsEnum in JsEnum.GetDeclaredEnums(jsFileContent))
			{
				stubsSB.Append(jsEnum.GetVsDocContent());
			}
			return stubsSB.ToString();
		}

		private static string Lines(params string[] lines)
		{
			// Every line, the last included, ends with a newline, so expected text lines up with
			// stubs whose lines each end in one.
			return String.Join(Environment.NewLine, lines) + Environment.NewLine;
		}

		[Fact]
		public void JQueryEnumIsRebuiltFieldByField()
		{
			string js = "$telerik.$.registerEnum(Telerik.Web.UI, \"ButtonType\", { Push: 0, Toggle :1,Link : 2 });";

			// Each field keeps the spacing it had in the source, such as "Toggle :1", sits on its
			// own line with two tabs, and the last field has no comma.
			Assert.Equal(Lines(
				"Telerik.Web.UI.ButtonType = function()",
				"\t{",
				"\t/// <summary></summary>",
				"\t/// <field name=\"Push\"></field>",
				"\t/// <field name=\"Toggle\"></field>",
				"\t/// <field name=\"Link\"></field>",
				"\t};",
				"Telerik.Web.UI.ButtonType.prototype = ",
				"{",
				"\t\tPush: 0,",
				"\t\tToggle :1,",
				"\t\tLink : 2",
				"}",
				"Telerik.Web.UI.ButtonType.registerEnum(\"Telerik.Web.UI.ButtonType\");"), Stubs(js));
		}

		[Fact]
		public void MsAjaxEnumIsCopiedAsWrittenAfterJQueryEnums()
		{
			string js = Lines(
				"Telerik.Web.UI.Key.prototype = { Enter: 13, Name: 'a' + \"b\" };",
				"Telerik.Web.UI.Key.registerEnum('Telerik.Web.UI.Key', true);",
				"Telerik.Web.UI.Unused.prototype = { A: 1 };",
				"$telerik.$.registerEnum(Telerik.Web.UI, \"Mode\", { On: 1 });");

			// Mode is expected before Key even though Key comes first in the source. Unused has no
			// registerEnum call and gives no stub. Key's prototype loses its trailing semicolon.
			Assert.Equal(Lines(
				"Telerik.Web.UI.Mode = function()",
				"\t{",
				"\t/// <summary></summary>",
				"\t/// <field name=\"On\"></field>",
				"\t};",
				"Telerik.Web.UI.Mode.prototype = ",
				"{",
				"\t\tOn: 1",
				"}",
				"Telerik.Web.UI.Mode.registerEnum(\"Telerik.Web.UI.Mode\");",
				"Telerik.Web.UI.Key = function()",
				"\t{",
				"\t/// <summary></summary>",
				"\t/// <field name=\"Enter\"></field>",
				"\t/// <field name=\"Name\"></field>",
				"\t};",
				"Telerik.Web.UI.Key.prototype = { Enter: 13, Name: 'a' + \"b\" }",
				"Telerik.Web.UI.Key.registerEnum('Telerik.Web.UI.Key', true);"), Stubs(js));
		}

		[Fact]
		public void MsAjaxEnumInNestedNamespaceKeepsItsFullName()
		{
			string js = Lines(
				"Telerik.Web.UI.Grid.Web.Enums.ToolbarImageSetType.prototype = { Small: 0, Large: 1 };",
				"Telerik.Web.UI.Grid.Web.Enums.ToolbarImageSetType.registerEnum('Telerik.Web.UI.Grid.Web.Enums.ToolbarImageSetType');");

			Assert.Equal(Lines(
				"Telerik.Web.UI.Grid.Web.Enums.ToolbarImageSetType = function()",
				"\t{",
				"\t/// <summary></summary>",
				"\t/// <field name=\"Small\"></field>",
				"\t/// <field name=\"Large\"></field>",
				"\t};",
				"Telerik.Web.UI.Grid.Web.Enums.ToolbarImageSetType.prototype = { Small: 0, Large: 1 }",
				"Telerik.Web.UI.Grid.Web.Enums.ToolbarImageSetType.registerEnum('Telerik.Web.UI.Grid.Web.Enums.ToolbarImageSetType');"), Stubs(js));
		}

		[Fact]
		public void MsAjaxEnumWithoutPrototypeHasNoFields()
		{
			string js = "Telerik.Web.UI.Missing.registerEnum(\"Telerik.Web.UI.Missing\");";

			// With no prototype in the source, an empty line takes the place of the prototype
			// line.
			Assert.Equal(Lines(
				"Telerik.Web.UI.Missing = function()",
				"\t{",
				"\t/// <summary></summary>",
				"\t};",
				"",
				"Telerik.Web.UI.Missing.registerEnum(\"Telerik.Web.UI.Missing\");"), Stubs(js));
		}

		[Fact]
		public void MsAjaxPrototypeThatDoesNotMatchIsGivenUpQuickly()
		{
			StringBuilder jsSB = new StringBuilder("Telerik.Web.UI.Long.prototype = { ");
			// This builds a prototype with 41 fields: F0 to F39, then Last.
			for (int i = 0; i < 40; i++)
			{
				jsSB.AppendFormat("F{0}: {0}, ", i);
			}
			jsSB.Append("Last: -1 };");
			jsSB.Append("Telerik.Web.UI.Long.registerEnum('Telerik.Web.UI.Long');");
			string js = jsSB.ToString();

			// Running Stubs on a task lets the test stop waiting after a timeout instead of
			// hanging.
			Task<string> stubsTask = Task.Run(() => Stubs(js));

			// Only completion within five seconds is checked, not the returned text.
			Assert.True(stubsTask.Wait(TimeSpan.FromSeconds(5)));
		}
	}
}
