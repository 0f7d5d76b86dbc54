/*
 * Four capitalization modes for text entry: none, words, sentences and all characters.
 */
namespace Core.Views
{
	public enum AutoCapitalizationType
	{
		None,
		Words,
		Sentences,
		AllCharacters
	}
}
