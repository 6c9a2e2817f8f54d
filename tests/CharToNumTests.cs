/*
 * Checks that ScriptMenu and ScriptPlay1 turn the same characters into the same two-digit note
 * codes, '#' giving 99.
 */
using Xunit;

public class CharToNumTests
{
	[Fact]
	public void BothScenesMapNoteCharactersToTheSameCodes ()
	{
		ScriptMenu menu = new ScriptMenu ();
		ScriptPlay1 play = new ScriptPlay1 ();
		foreach (var (c, code) in new[] { ('1', "00"), ('m', "60"), ('x', "52"), ('#', "99") }) {
			Assert.Equal (code, menu.CharToNum (c));
			Assert.Equal (code, play.CharToNum (c));
		}
	}
}
