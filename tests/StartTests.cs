/*
 * Checks that the main menu, once reached, shows START, BEST SCORE and two numbers at given
 * positions.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void TheGameStartsSignsInLoadsAndShowsTheMainMenu()
	{
		using (GameSession game = new GameSession())
		{
			game.ReachMainMenu();
			Assert.True(game.Shows("text \"START\""));
			Assert.True(game.Shows("text \"BEST SCORE\""));
			Assert.True(game.Shows("text \"0\" 440"));
			Assert.True(game.Shows("text \"1\" 1480"));
		}
	}
}
