/*
 * Tests TestRobot directly. Load writes text to a temp file and parses it, and Rows casts each
 * BlockType to its character and joins the rows with slashes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace RobotTeldeRia.Tests
{
    public class TestRobotTests
    {
        static List<List<BlockType>> Load(string text)
        {
            string fileName = Path.GetTempFileName();
            File.WriteAllText(fileName, text);
            return TestRobot.LoadMapFromFile(fileName);
        }

        static string Rows(List<List<BlockType>> map)
        {
            return string.Join("/", map.Select(row => new string(row.Select(block => (char)block).ToArray())));
        }

        [Theory]
        [InlineData("XSMX", DirectionType.Right)]
        [InlineData("XSMM-X", DirectionType.Right)]
        [InlineData("S-F", DirectionType.Left)]
        [InlineData("-SM", DirectionType.Right)]
        [InlineData("--F", DirectionType.Right)]
        public void BlockedPushMoveOffTheMapOrMoveWithoutStartThrowsAndChangesNothing(string row, DirectionType direction)
        {
            // The cases cover a block pushed into a wall, two blocks in a row, a step off the left
            // edge, a block pushed off the map, and a map with no start.
            var robot = new TestRobot(Load(row));

            var exception = Assert.Throws<TestRobotException>(() => robot.Move(direction));

            Assert.Equal("Can't move " + direction, exception.Message);
            // A refused move must leave every cell unchanged.
            Assert.Equal(row, Rows(robot.Map));
        }

        [Fact]
        public void CharacterThatIsNoDirectionMovesNothing()
        {
            var robot = new TestRobot(Load("XS--X"));

            // A newline cast to a direction is ignored.
            robot.Move((DirectionType)'\n');
            Assert.Equal("XS--X", Rows(robot.Map));

            robot.Move(DirectionType.Right);
            Assert.Equal("XSo-X", Rows(robot.Map));
        }

        [Fact]
        public void LoadSkipsCarriageReturnsSpacesAndBlankLinesAndKeepsRowLengths()
        {
            var map = Load("X X X\r\n\r\n\nXS-MF\r\n");

            // The rows keep their own lengths, three and five cells.
            Assert.Equal("XXX/XS-MF", Rows(map));
        }
    }
}
