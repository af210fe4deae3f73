using Xunit;

public class TitleTests
{
	[Fact]
	public void TitlePlaysItsMusic()
	{
		using (GameRun p = new GameRun("GameTitle"))
		{
			p.Run("wait 3");
			Assert.Contains("scene GameTitle", p.Log);
			Assert.Contains("play bgm_title", p.Log);
		}
	}
}
