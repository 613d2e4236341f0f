/*
 * Tests a SQL Server Compact helper against a fresh temporary database file, a form fade helper's
 * opacity steps, and a dialog helper whose message box is answered by a stub. Parallel runs are
 * turned off because the helpers are driven through static members such as SqlQuery.dataBaseName
 * and Fade.Init.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Windows.Forms;
using UtilityDLL;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class UtilityTests
{
    [Fact]
    public void SqlTableAndQueriesStoreAndReadRows()
    {
        // A new GUID name gives each run its own file, so the first CreateDatabase succeeds.
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sdf");
        SqlQuery.dataBaseName = file;
        new SqlCeEngine(SqlQuery.GetConString()).CreateDatabase();
        // A second create on the same file must throw, which shows the connection string points at
        // the file just made.
        Assert.Throws<IOException>(() => new SqlCeEngine(SqlQuery.GetConString()).CreateDatabase());
        SqlTable table = new SqlTable(SqlQuery.GetConString(), "Curves");
        table.AddColumn("Name", "nvarchar(128)");
        table.AddColumn("Speed", "int");
        // The inserts give five values, so the series adds three columns, q0 to q2, after Name and
        // Speed.
        table.AddSeries("q", 0, 2, "float");
        table.Create();
        // The doubled quote escapes the apostrophe inside the SQL literal.
        SqlQuery.ExecuteNonQuery("INSERT INTO Curves VALUES(N'O''Neil', 2900, 1, 2.5, 4)");
        SqlQuery.ExecuteNonQuery("INSERT INTO Curves VALUES(N'B', 1450, 0, 0.5, 1)");

        Assert.Equal(2, SqlQuery.ExecuteInt("SELECT COUNT(*) FROM Curves"));
        Assert.Equal(2900, SqlQuery.ExecuteInt("SELECT MAX(Speed) FROM Curves"));
        Assert.Equal(2.5f, SqlQuery.ExecuteFloat("SELECT MAX(q1) FROM Curves"));
        Assert.Equal("B", SqlQuery.ExecuteObject("SELECT Name FROM Curves WHERE speed=1450"));

        SqlCeDataReader reader = SqlQuery.ExecuteReader("SELECT * FROM Curves WHERE Name=N'O''Neil'");
        Assert.True(reader.Read());
        float[] q = new float[3];
        // The prefix "Q" and the key "speed" differ in case from the columns, so these lookups
        // must ignore case.
        SqlQuery.ReadSeries(reader, q, "Q", 0, 2);
        Assert.Equal(new[] { 1f, 2.5f, 4f }, q);
        Assert.Equal(2900, (int)reader["speed"]);
        Assert.False(reader.Read());
        reader.Close();
        SqlQuery.Close();
    }

    [Fact]
    public void FadeRaisesOpacityOfTheFormsInItsSlots()
    {
        Form first = new Form(), second = new Form(), third = new Form();
        Fade.Init();
        Fade.AddForm(first);
        Fade.AddForm(second);
        Assert.Equal(0, first.Opacity);
        Fade.Update();
        // Each Update raises a slotted form's opacity by 0.05.
        Assert.Equal(0.05, first.Opacity, 3);
        Assert.Equal(0.05, second.Opacity, 3);

        Fade.AddForm(third);
        Fade.Update();
        Assert.Equal(0.05, third.Opacity, 3);
        // First stays at 0.05 while second reaches 0.1, so first is no longer raised once third is
        // added.
        Assert.Equal(0.05, first.Opacity, 3);
        Assert.Equal(0.1, second.Opacity, 3);
    }

    [Fact]
    public void QuestionIsFalseOnlyForCancel()
    {
        bool answer = true;
        Boxes.Answering(DialogResult.Cancel, () => answer = Dialog.Question("Delete?"));
        Assert.False(answer);
        Boxes.Answering(DialogResult.OK, () => answer = Dialog.Question("Delete?"));
        Assert.True(answer);
        Boxes.Answering(DialogResult.OK, () => Dialog.Show("Done"));
        // Show must count as exactly one answered box under the stub.
        Assert.Equal(1, Boxes.Answered);
    }
}
