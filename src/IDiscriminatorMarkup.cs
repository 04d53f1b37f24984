using System.Drawing;

namespace SystemInfrastructure
{
	/// <summary>
	/// Interface for modules that will place markups on images
	/// </summary>
	public interface IDiscriminatorMarkup
	{
		/// <summary>
		/// Draws onto the given graphics for the listed primitives and event details.
		/// </summary>
		bool Markup(System.Drawing.Graphics g, IPrimitive[] primitives, DiscriminatorResultABC eventDetails,
			MarkupDetails markupDetails);
	}
}
