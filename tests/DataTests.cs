/*
 * Checks two data helpers on their own. One test has CSVLoader read a route table into its static
 * per-column lists. The other has CopyData.CopyObjectData copy one object's members into another,
 * including nested objects and arrays.
 */
using UnityEngine;
using Xunit;

public class DataTests
{
    [Fact]
    public void RouteTableLoadsThroughCsvLoaderWithQuotedCellsAndCrlf()
    {
        // The rows cover a quoted comma, doubled quotes, a quoted line break, and both CRLF and
        // bare LF endings; each row has the header's 15 columns, with empty cells kept.
        string csv = Play.Header + "\r\n"
            + "1,1,\"Hello, you\",,,,,,,,,,base,,\r\n"
            + "1,2,\"She said \"\"hi\"\"\",,,,,,,,,,,,\n"
            + "1,4,\"two\nlines\",Cmd,,0.5,1,3,CAM A,,,2,,happy,\r\n";
        CSVLoader loader = new GameObject("Loader").AddComponent<CSVLoader>();
        loader.Load(new TextAsset(csv));
        // Clears the engine's objects straight after loading; the assertions read only the loader
        // and the static lists that Load filled.
        Engine.Reset();
        Assert.Equal(3, loader.NumRows());
        Assert.Equal(new[] { "Hello, you", "She said \"hi\"", "two\nlines" }, CSVLoader.listDialogue);
        Assert.Equal(new[] { "1", "2", "4" }, CSVLoader.listCharacter);
        Assert.Equal("base", CSVLoader.listLily[0]);
        Assert.Equal("happy", CSVLoader.listNym[2]);
        Assert.Equal("CAM A", loader.GetAt(2).Position);
        Assert.Equal("", CSVLoader.listVicky[2]);
    }

    class Inner { public string Label { get; set; } }

    class Sample
    {
        public int Count;
        public string Title { get; set; }
        public Inner Child { get; set; }
        public Inner[] Items { get; set; }
        public string Name { get; set; }
        public int Size { get; set; }
        public int[] Scores { get; set; }
        public string[] Tags { get; set; }
    }

    class Wide { public string Name { get; set; } public long Size { get; set; } }

    [Fact]
    public void CopyDataCopiesFieldsPropertiesNestedObjectsAndArrays()
    {
        // The first pass sets only Count, Title, Child and Items; Name, Scores and Tags stay null
        // until the second pass below.
        Sample source = new Sample { Count = 7, Title = "t", Child = new Inner { Label = "c" }, Items = new[] { new Inner { Label = "a" }, new Inner { Label = "b" } } };
        Sample target = new Sample();
        CopyData.CopyObjectData(source, target);
        Assert.Equal(7, target.Count);
        Assert.Equal("t", target.Title);
        Assert.NotSame(source.Child, target.Child);
        Assert.Equal("c", target.Child.Label);
        Assert.NotSame(source.Items, target.Items);
        Assert.Equal(new[] { "a", "b" }, new[] { target.Items[0].Label, target.Items[1].Label });

        source.Name = "n";
        source.Scores = new[] { 3, 4 };
        source.Tags = new[] { "x" };
        CopyData.CopyObjectData(source, target);
        Assert.Equal(new[] { 3, 4 }, target.Scores);
        Assert.Equal(new[] { "x" }, target.Tags);
        // Wide matches Sample only by member names and declares Size as long instead of int; only
        // the copy of Name is checked.
        Wide wide = new Wide();
        CopyData.CopyObjectData(source, wide);
        Assert.Equal("n", wide.Name);
    }
}
