using Xunit;

// The start: the menu, a battle whose first wave spawns, and quit.
public class StartTests {
    [Fact]
    public void MenuThenBattleWaveSpawnsEnemies() {
        Game.Fresh();
        Assert.Contains("menuTexts0: Start", Game.Do("show"));
        string board = Game.Do("call gameManager gameManager.setDifficulty 1", "call gameManager gameManager.onGameStart", "wait 3", "show");
        Assert.Contains("board: wave 1", board);
        Assert.Contains("enemy ", board);
        Assert.Empty(UnityEngine.Host.errors);
    }
}
