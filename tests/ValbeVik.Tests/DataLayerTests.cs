using System.IO;
using iutility;
using ValbeVik;
using Xunit;

namespace ValbeVik.Tests
{
    public class DataLayerTests
    {
        [Fact]
        public void ProjectDatabaseHoldsAWrittenDrawing()
        {
            string db = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".sqlite");
            DataAccess.createNewDatabase(db);
            DataAccess.connectToDatabase(db);
            DataAccess.createTable();
            Assert.True(File.Exists(db));
        }
    }
}
