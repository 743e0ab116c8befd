using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests
{
    [Fact]
    public void StartButtonLoadsTheBalloonRound()
    {
        using (var game = new Game())
        {
            game.Run("click StartButton", "wait 0.1");
            Assert.Equal("EasyScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }
}
