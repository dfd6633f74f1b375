using System;
using System.IO;
using DocumentationHelper.ParcerLib;

namespace DocumentationHelper.Example
{
	/// <summary>
	/// Prints the documentation stubs of the enums registered in the .js file named by the first argument.
	/// </summary>
	internal static class Program
	{
		private static void Main(string[] args)
		{
			foreach (JsEnum jsEnum in JsEnum.GetDeclaredEnums(File.ReadAllText(args[0])))
			{
				Console.Write(jsEnum.GetVsDocContent());
			}
		}
	}
}
