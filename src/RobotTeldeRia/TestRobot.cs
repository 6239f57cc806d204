/*
 * Models a robot on a grid of cells read from a text file. It moves the robot one cell at a time,
 * pushes movable blocks, and draws the grid in colour on the console. LoadMapFromFile turns the
 * file into rows of BlockType. The constructor finds the Start cell and draws the grid, and each
 * Move then updates the shared grid and the robot position in place. Blocked moves raise
 * TestRobotException, which the caller uses to stop.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace RobotTeldeRia
{
    public class TestRobotException : Exception
    {
        public TestRobotException(string message)
            : base(message)
        { }
    }
    /// <summary>
    /// Each member's value is the character used in the map file and in the drawing, so a byte or
    /// char casts straight to a member and back.
    /// </summary>
    public enum BlockType { Free = '-', Stone = 'X', Moveble = 'M', Start = 'S', Finish = 'F', HereIam = 'o',Visited = '+'};
    public enum DirectionType { Left = 'L', Right = 'R', Up = 'U', Down = 'D'};

    public class TestRobot
    {
        /// <summary>
        /// x is the column and y the row of the robot in m_map, and every access indexes the map as
        /// [y][x].
        /// </summary>
        private int x;
        private int y;
        private List<List<BlockType>> m_map;
        public List<List<BlockType>> Map { get { return m_map; } }
        
        /// <summary>
        /// Prints each cell as its character followed by a space, coloured by type, with one grid
        /// row per console line. The colour is reset only after the whole grid has been printed.
        /// </summary>
        static void DrawMap(List<List<BlockType>> map)
        {
            for (int row = 0; row < map.Count; row++)
            {
                for (int col = 0; col < map[row].Count; col++)
                {
                    switch (map[row][col])
                    {
                        case BlockType.Visited:
                        case BlockType.HereIam:
                            Console.ForegroundColor = ConsoleColor.Magenta;
                            break;
                        case BlockType.Moveble:
                            Console.ForegroundColor = ConsoleColor.Blue;
                            break;
                        case BlockType.Start:
                        case BlockType.Finish:
                            Console.ForegroundColor = ConsoleColor.Green;
                            break;
                        case BlockType.Free:
                            Console.ForegroundColor = ConsoleColor.Gray;
                            break;
                        case BlockType.Stone:
                            Console.ForegroundColor = ConsoleColor.Yellow;
                            break;
                    }
                    Console.Write((char)map[row][col] + " ");
                }
                Console.Write('\n');
            }
            Console.ResetColor();
        }
        /// <summary>
        /// load map from file
        /// </summary>
        /// <param name="inputFileName">имя входного файла</param>
        public static List<List<BlockType>> LoadMapFromFile(string inputFileName)
        {
            List<List<BlockType>> map = new List<List<BlockType>>();
            FileStream fileStream = new FileStream(inputFileName,
                                          FileMode.Open,
                                          FileAccess.Read);

            int curByte;
            bool IsFirst = true;
            // ReadByte returns -1 at end of file. Only the five map letters are kept; spaces, '\r'
            // and any other byte are skipped.
            while ((curByte = fileStream.ReadByte()) >= 0)
            {
                switch ((BlockType)curByte)
                {
                    case (BlockType)'\n':
                        IsFirst = true;
                        break;
                    case BlockType.Moveble:
                    case BlockType.Start:
                    case BlockType.Finish:
                    case BlockType.Stone:
                    case BlockType.Free:
                        // A row is opened only by the first kept character after a newline, so
                        // blank lines add no row and rows can differ in length. For example,
                        // '-X\n\nSF' gives two rows, [Free, Stone] and [Start, Finish].
                        if (IsFirst)
                        {
                            map.Add(new List<BlockType>());
                            IsFirst = false;
                        }
                        map[map.Count - 1].Add((BlockType)curByte);
                        break;
                }

            }

            // Close file streams
            fileStream.Close();

            return map;
        }
        /// <summary>
        /// конструктор класса
        /// </summary>
        /// <param name="map">карта </param>
        public TestRobot(List<List<BlockType>> map)
        {
            m_map = map;
            // The outer FindIndex stops at the first row whose inner search finds Start. The inner
            // result is stored in x as a side effect, so x ends up as the Start column in row y.
            // Without any Start, y is -1.
            y = map.FindIndex((List<BlockType> tmpRow) => ((x = tmpRow.FindIndex((BlockType tmpBlock) => tmpBlock == BlockType.Start)) != -1));
            Report();
        }
        /// <summary>
        /// посмотреть в текущую карту
        /// </summary>
        public void Report()
        {
            DrawMap(m_map);
        }
        /// <summary>
        /// сделать шаг
        /// </summary>
        /// <param name="direction">направление шага</param>
        public void Move(DirectionType direction)
        {
            // next is the cell the robot steps into, and moveble is the cell beyond it, where a
            // movable block in the way would be pushed.
            int nextX = x, movebleX = x;
            int nextY = y, movebleY = y;
            
            switch (direction)
            {
                case DirectionType.Up:
                    nextY--;
                    movebleY -= 2;
                    break;
                case DirectionType.Right:
                    nextX++;
                    movebleX += 2;
                    break;
                case DirectionType.Left:
                    nextX--;
                    movebleX -= 2;
                    break;
                case DirectionType.Down:
                    nextY++;
                    movebleY += 2;
                    break;
            }
            // A movable block is pushed only into a Free cell; Visited, Start, Finish or another
            // block behind it keeps it in place. After a push the next cell is Free, so the check
            // below lets the robot in.
            if (GetBlock(nextY, nextX) == BlockType.Moveble && GetBlock(movebleY, movebleX) == BlockType.Free)
            {
                m_map[movebleY][movebleX] = BlockType.Moveble;
                m_map[nextY][nextX] = BlockType.Free;
            }
            // This check runs before any robot cell is changed, so a blocked move leaves the map
            // and position untouched. For example, with the robot at row 1 col 1 moving Right, M
            // at col 2 and X at col 3, nothing is pushed and the exception is thrown.
            if (GetBlock(nextY, nextX) == BlockType.Moveble || GetBlock(nextY, nextX) == BlockType.Stone)
            {
                throw new TestRobotException("Can't move " + direction);
            }
            // Start and Finish keep their letters when the robot leaves or enters them, which is
            // how IsFinished can later see Finish under the robot.
            if(m_map[y][x]!=BlockType.Start && m_map[y][x] != BlockType.Finish)
                m_map[y][x] = BlockType.Visited;
            x = nextX;
            y = nextY;
            if (m_map[y][x] != BlockType.Start && m_map[y][x] != BlockType.Finish)
                m_map[y][x] = BlockType.HereIam;
        }
        /// <summary>
        /// Cells outside the map or past the end of a shorter row count as Stone, so a move there,
        /// or any move on a map without Start, is blocked.
        /// </summary>
        private BlockType GetBlock(int row, int col)
        {
            if (row < 0 || row >= m_map.Count || col < 0 || col >= m_map[row].Count)
                return BlockType.Stone;
            return m_map[row][col];
        }
        /// <summary>
        /// проверка на конец
        /// </summary>
        /// <returns>
        /// true - законченый работы
        /// false - еще работа
        /// </returns>
        public bool IsFinished()
        {
            // Reads the cell under the robot, which stays Finish while the robot stands on it
            // because Move does not overwrite it.
            return (Map[y][x] == BlockType.Finish);
        }
    }
}
