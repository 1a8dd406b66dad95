/*
 * Gives an item a read-only Name to identify it by.
 */
namespace Fenvato.Marketplace.Instrumentation
{
	public interface INamedItem
	{
		string Name { get; }
	}
}
