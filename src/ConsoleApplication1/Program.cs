/*
 * Runs a console check of a robot walking a grid map. The arguments choose the map file and a
 * pause in milliseconds after each step. The map is then loaded and drawn, and each character read
 * from standard input is passed to the robot as a move. After every move the screen is redrawn.
 * The loop ends when the robot stands on Finish, when a move is blocked, or when input runs out.
 */
using System;
using System.IO;
using RobotTeldeRia;
namespace ConsoleApplication1
{
    class Program
    {
        private static void PrintHelp()
        {
            Console.WriteLine("Check program for task\nStart <program_name> [<file_name>] [-t xxx]\n if you don't write <file_name>, then file_name = 'input.txt'\n -t xxx set deley xxx ms after move\n");

        }
        static void Main(string[] args)
        {
            string inputFileName = "input.txt";
            int delay = 0;
            // With no arguments the defaults stay: input.txt and no pause. Four or more arguments
            // fall through every branch and also keep the defaults.
            if (args.Length > 0)
            {
                if (args.Length == 1)
                {
                    if (args[0] == "-help")
                    {
                        PrintHelp();
                        return;
                    }
                    else
                        inputFileName = args[0];
                }
                if (args.Length == 2)
                {
                    if (args[0] == "-t")
                    {
                        // If the number does not parse, TryParse sets delay to 0, so the run goes
                        // on without a pause.
                        int.TryParse(args[1],out delay); 
                    }
                    else
                    {
                        PrintHelp();
                        return; 
                    }
                }else
                if(args.Length == 3)
                {
                    // Two orders are accepted, 'map.txt -t 200' and '-t 200 map.txt', and the
                    // first order is checked first.
                    if (args[1] == "-t")
                    {
                        inputFileName = args[0];
                        int.TryParse(args[2], out delay);
                    }
                    else
                     if (args[0] == "-t")
                    {
                        inputFileName = args[2];
                        int.TryParse(args[1], out delay);
                    }
                    else
                    {
                        PrintHelp();
                        return; 
                    }
                }
            }
            TestRobot robot;
            try
            {
                // The console is cleared before the constructor runs because the constructor draws
                // the map itself.
                Console.Clear();
                robot = new TestRobot(TestRobot.LoadMapFromFile(inputFileName));
            }
            catch (FileNotFoundException exc)
            {
                // Only a missing file is handled here: the message is printed and the program
                // exits.
                Console.WriteLine(exc.Message);
                return;
            }

            int curSym;
            // Console.Read returns -1 at end of input, which ends the loop. Characters arrive one
            // at a time, so newlines reach Move as well.
            while ((curSym = Console.Read()) >= 0)
            {
                try
                {
                    // Each character is cast straight to DirectionType, and only L, R, U and D
                    // move the robot. Any other character, such as '\n', leaves the robot in place
                    // but is still redrawn like a move, including the delay.
                    robot.Move((DirectionType)curSym);
                    Console.Clear();
                    robot.Report();
                    System.Threading.Thread.Sleep(delay);
                    if (robot.IsFinished())
                    {
                        Console.ForegroundColor = ConsoleColor.Green;
                        Console.WriteLine("Robot finished!!!");
                        Console.ResetColor();
                        break;
                    }
                }
                catch (TestRobotException exc)
                {
                    // Move throws before changing the map, so this redraw shows the board as it
                    // was before the blocked step.
                    Console.Clear();
                    robot.Report();
                    Console.WriteLine();
                    Console.ForegroundColor = ConsoleColor.Red;
                    Console.WriteLine(exc.Message);
                    Console.ResetColor();
                    break;
                }
            }
        }
    }
}
