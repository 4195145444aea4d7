using Xunit;
using peldador.MedievalToyWars.Store;

namespace Game.Tests
{
  public class StoreTests
  {
    [Fact]
    public void ASkinIsNamedFromItsOwnSheet()
    {
      GameRun.Start();
      Assert.Equal("Tree hat", StoreConfiguration.HATS_ITEMS["Tree"].Name);
      Assert.Equal("Tree cannon", StoreConfiguration.CANNONS_ITEMS["Tree"].Name);
    }
  }
}
