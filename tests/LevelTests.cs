/*
 * Checks level data: a hand-written JSON level loads through SetupCod into a LevelConfig whose
 * parts serialize back to the same text. It also checks cell, teleport, gate and test rules on
 * objects built in code, and CandyHelper's sizes, colour flags and count descriptions. No game is
 * started; everything runs on plain objects and one GameObject.
 */
using System.Linq;
using Boomlagoon.JSON;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Single quotes keep the literal readable and are swapped for double quotes at 689. The level
    /// sets every field of a cell, candy weight, gate and test so the round trip covers them all.
    /// </summary>
    const string Level = "{'width':2,'height':1,'cells':[{'isAvalable':true,'isPassable':true,'startItem':'Cake','startColor':'Red',"
        + "'cellKind':'Jelly2','cage':true,'collector':true,'teleport':{'column':1,'enabled':true},'bonusBooster':'Mega','gravity':'Down',"
        + "'generator':'Default','lives':2,'wall':true,'wallHorizontal':true,'changeling':true,'checkpoint':3}],"
        + "'candyWeights':[{'candy':'Normal','color':'Blue','weight':5}],'gates':[{'coord':1,'section':2,'side':'Left'}],"
        + "'test':{'needScores':100,'moves':[{'combo1':{'x':1},'combo2':{'x':1,'y':1},'waitAfter':0.5}],"
        + "'rows':[{'cells':[{'result':'None','itemKind':'Cake','lives':1,'cellKind':'Jelly1','boolean':true}]}],'timeLimit':20}}";

    [Fact]
    public void HandMadeLevelLoadsThroughTheSetupWithEveryField()
    {
        string json = Level.Replace('\'', '"');
        GameObject go = new GameObject("Level");
        LevelConfigAbstract result;

        // A LevelConfig component is added to the GameObject, and that component is both returned
        // and given out as result.
        LevelConfigAbstract added = new SetupCod().DeserializeLevelConfig(json, go, out result);

        LevelConfig level = go.GetComponent<LevelConfig>();
        Assert.Same(level, added);
        Assert.Same(level, result);
        JsonObject source = JsonObject.Parse(json);
        Assert.Equal((2, 1), (level.width, level.height));
        // Each Serialize must reproduce the source object's text exactly, so its key order and
        // number format, such as 0.5 for waitAfter, must match this literal.
        Assert.Equal(source.GetArray("cells").Single().Obj.ToString(), level.cells.Single().Serialize());
        Assert.Equal(source.GetArray("candyWeights").Single().Obj.ToString(), level.candyWeights.Single().Serialize());
        Assert.Equal(source.GetArray("gates").Single().Obj.ToString(), level.gates.Single().Serialize());
        Assert.Equal(source.GetObject("test").ToString(), level.test.Serialize());
        Assert.Equal(GateSide.Left, Gate.Deserialize("{\"side\":\"\\\\u004ceft\"}").side);
    }

    [Fact]
    public void CellTeleportGateAndTestRules()
    {
        CellConfig cell = new CellConfig { isAvalable = true, cage = true, collector = true, teleport = new TeleportConfig { column = -1, row = 5 },
            cellKind = CellKind.Jelly3, startItem = ItemKind.Chocolate, startColor = ColorKind.Red, bonusBooster = SpellKind.Mega,
            wall = true, wallHorizontal = true, changeling = true, lives = 2, checkpoint = 4 };
        // A teleport set with coordinates is not enabled until Enable is called. The first Enable
        // keeps column -1 and row 5.
        Assert.False(cell.TeleportEnabled());
        cell.teleport.Enable();
        Assert.Equal((true, -1, 5), (cell.TeleportEnabled(), cell.teleport.column, cell.teleport.row));
        cell.teleport.row = -1;
        cell.teleport.Disable();
        Assert.False(cell.TeleportEnabled());
        // Enabling again after row -1 and Disable resets both coordinates to 0. Enabling an
        // already enabled teleport with row -1 leaves the coordinates as they are.
        cell.teleport.Enable();
        Assert.Equal((0, 0), (cell.teleport.column, cell.teleport.row));
        cell.teleport.row = -1;
        cell.teleport.Enable();
        Assert.Equal((0, -1), (cell.teleport.column, cell.teleport.row));
        Assert.True(cell.IsJellyInvisible());
        Assert.False(cell.IsJellyOverCandy());

        // Clear drops the contents but keeps isAvalable, lives and checkpoint. SetDefault then
        // makes the cell available with a Normal start item.
        cell.Clear();
        Assert.Equal(new CellConfig { isAvalable = true, lives = 2, checkpoint = 4 }.Serialize(), cell.Serialize());
        cell.isAvalable = false;
        cell.SetDefault();
        Assert.Equal((true, ItemKind.Normal), (cell.isAvalable, cell.startItem));
        cell.cellKind = CellKind.Jelly1;
        Assert.False(cell.IsJellyInvisible());
        cell.cellKind = CellKind.MovingJelly;
        cell.startItem = ItemKind.Cake;
        Assert.True(cell.IsJellyOverCandy());
        Assert.False(cell.IsJellyInvisible());

        // With width 8, height 6 and coord 3, each side shifts one step outside the board: Up to
        // row -1, Down to row 6, Left to column -1 and Right to column 8.
        foreach ((GateSide side, int x, int y, float angle) in new[] { (GateSide.Up, 3, -1, 0f), (GateSide.Right, 8, 3, 90f),
            (GateSide.Down, 3, 6, 0f), (GateSide.Left, -1, 3, -90f) })
        {
            Gate gate = new Gate { coord = 3, side = side };
            int shiftedX, shiftedY;
            gate.GetShiftedCoords(8, 6, out shiftedX, out shiftedY);
            Assert.Equal((x, y), (shiftedX, shiftedY));
            Assert.True(gate.FitCoords(8, 6, x, y));
            // Swapped coordinates must not fit, so FitCoords checks the exact axis for each side.
            Assert.False(gate.FitCoords(8, 6, y, x));
            // Up and Down gates have no rotation, Right is turned 90 degrees about z, and Left is
            // turned -90 degrees.
            Assert.Equal(Quaternion.Euler(0f, 0f, angle), gate.GetRotation());
        }

        // A Test exists only once its moves list has at least one move.
        Assert.False(new Test().Exists());
        Assert.True(new Test { moves = { new TestMove() } }.Exists());
    }

    [Fact]
    public void CandyKindsTellColourSizeAndCountText()
    {
        int width, height;
        CandyHelper.GetCandyDimensions(ItemKind.Cake, out width, out height);
        Assert.Equal((2, 2), (width, height));
        Assert.True(CandyHelper.IsMultiCellCandy(ItemKind.Cake));
        Assert.False(CandyHelper.IsMultiCellCandy(ItemKind.Creme1));
        Assert.True(CandyHelper.HasColor(ItemKind.BonusBooster));
        Assert.False(CandyHelper.HasColor(ItemKind.ChocolateGenerator));

        // The count and the item's name come first, with the colour added for Normal candies. The
        // noun is singular only for a count of 1.
        Assert.Equal("3 [None] empty cells", Describe(3, ItemKind.None));
        Assert.Equal("1 [NormalRed] red candy", Describe(1, ItemKind.Normal));
        Assert.Equal("2 [NormalRed] red candies", Describe(2, ItemKind.Normal));
        Assert.Equal("4 [Cake] cakes", Describe(4, ItemKind.Cake));
        // A zero or negative count gives null instead of a description.
        Assert.Null(Describe(0, ItemKind.Cake));
        Assert.Null(Describe(-2, ItemKind.Normal));
    }

    static string Describe(int count, ItemKind kind)
    {
        return CandyHelper.GetItemCountDescription(new ItemCount { Count = count, ItemKind = kind, Color = ColorKind.Red });
    }
}
