namespace DocumentationHelper.ParcerLib
{
	/// <summary>
	/// Base of the JavaScript objects that are rendered as documentation stubs.
	/// </summary>
	internal abstract class JsObject
	{
		public abstract string GetVsDocContent();

		protected abstract string FileContent { get; }
	}
}
