/*
 * Builds one track block as a grid of timeBlock rows by six lanes, with each cell holding a
 * character code. For each row it also queues the lanes both players should follow into AutoPilot.
 * generate may first place a set piece, then fills the remaining rows with rocks, pickups and
 * blanks by DifficultyControl's ratios, then walks both players down row by row, clearing their
 * cells so the path stays open. The player array persists between calls, so each block continues
 * from the previous one.
 */
using System;
using System.Threading;
using UnityEngine;

public class GenerateurModel : MonoBehaviour
{
    public static GenerateurModel instance;

    public const char pass = '^'; // empty space
    public const char sweat = 'o';
    public const char rock = 'x';
    public const char megaBonBon = 'B';
    public const char boost = 's';
    public const char challenge = '?';
    public const int nbPiste = 6;
    public int timeBlock = 20;

    private char[,] secretMap;
    /// <summary>
    /// These lanes carry over between blocks, and the starting values match AutoPilot's initial
    /// positions.
    /// </summary>
    private int[] player = { 4, 3 };
    private readonly System.Random getrandom = new System.Random();
    private readonly object syncLock = new object();

    private void Awake()
    {
        if (instance != null)
        {
            Debug.LogError("GenerateurModel has already been instantiated");
        }
        instance = this;
    }

    public char[,] map
    {
        get
        {
            return secretMap;
        }
    }

    public void generate()
    {
        secretMap = new char[timeBlock, nbPiste];
        int tabSize = secretMap.GetLength(0);
        Array.Clear(secretMap, 0, secretMap.Length);
        int type = setPieceController();
        // A positive type is the number of rows a block set piece already filled, so filling
        // starts after them. A negative type is the row for a single-cell set piece. Example: -7
        // gives offset 0 and vertline 7, while 12 gives offset 12 and vertline -1, which never
        // matches.
        int offset = type > 0 ? type : 0;
        int vertline = type < 0 ? -type : -1;

        for (int i = offset; i < tabSize; i++)
        {
            for (int j = 0; j < nbPiste; j++)
            {
                secretMap[i, j] = trickOrTreat();
            }
        }

        int p1, p2;
        for (int depth = offset; depth < tabSize; depth++)
        {
            // The lanes are queued before the move, so each entry is the lane the player occupies
            // on this row.
            AutoPilot.backdoor(player[0], player[1]);
            // A pickup on the path is kept; anything else on the path becomes an empty space.
            secretMap[depth, player[0]] = secretMap[depth, player[0]] == sweat ? sweat : pass;
            secretMap[depth, player[1]] = secretMap[depth, player[1]] == sweat ? sweat : pass;
            if (depth == vertline)
            {
                horizontalSetPieceGen(depth);
            }
            p1 = goTo(player[0]);
            p2 = goTo(player[1]);
            // A move is refused when both players would land on one lane or swap lanes, and then
            // both stay put. Example: from lanes 4 and 3, results 3 and 4 would swap, so the
            // players keep 4 and 3.
            if ((p1 == player[1] && p2 == player[0]) || p2 == p1)
            {
                continue;
            }
            player[0] = p1;
            player[1] = p2;
        }
    }

    private char trickOrTreat()
    {
        // Next(1, 101) yields 1 to 100. Example with both ratios at 30: 1–30 gives a rock, 31–59 a
        // pickup (the test is strict), and 60–100 a blank space character, not the pass code.
        int random = GetRandomNumber(1, 101);
        int rockPerc = DifficultyControl.instance.obstacleRatio;
        int sweatPerc = rockPerc + DifficultyControl.instance.pickUpRatio;

        if (random <= rockPerc)
        {
            return rock;
        }
        else if (random < sweatPerc)
        {
            return sweat;
        }
        else
        {
            return ' ';
        }
    }

    private int goTo(int currentPosition)
    {
        // The split is 40% stay, 30% left and 30% right; adding nbPiste keeps the left step
        // non-negative.
        int random = GetRandomNumber(1, 101);
        if (random <= 40) //stay
        {
            return currentPosition;
        }
        else if (random <= 70)
        {
            return (currentPosition + nbPiste - 1) % nbPiste;	//left   + nbPiste
        }
        else
        {
            return (currentPosition + nbPiste + 1) % nbPiste;   //right
        }
    }

    //CuteController
    private int setPieceController()
    {
        int offset = 0;
        int rnd = GetRandomNumber(1, 101);
        // The strict comparison makes a ratio of 55 fire 54% of the time. Of those, 39% become
        // block pieces of 10–17 rows when timeBlock is 20; the rest become a single item on row
        // 1–19.
        if (rnd < DifficultyControl.instance.setPieceRatio)
        {
            print("Will Be SetPiece");
            rnd = GetRandomNumber(1, 101);
            if (rnd < 40)
            {
                offset = GetRandomNumber((int)(0.5 * timeBlock), (int)(0.9 * timeBlock));
                int type = GetRandomNumber(1, 4);
                offset = blockSetPieceGen(offset, type);
            }
            else
            {
                offset = -GetRandomNumber(1, timeBlock);
            }
            return offset;
        }
        return 0;
    }

    /// <summary>
    /// Returns the number of rows consumed, which generate uses as the row where normal filling
    /// starts.
    /// </summary>
    private int blockSetPieceGen(int len, int type)
    {
        int direction = GetRandomNumber(1, 101) >= 50 ? 1 : -1;

        switch (type)
        {
            case 1:
                // Both players slide the same way every row, leaving a diagonal trail of pickups.
                // Because they move in step, their lanes stay distinct.
                for (int i = 0; i < len; i++)
                {
                    // The row is queued before the players move, as in generate(), so that
                    // queued lanes stay one apart.
                    secretMap[i, player[0]] = sweat;
                    secretMap[i, player[1]] = sweat;
                    AutoPilot.backdoor(player[0], player[1]);
                    player[0] = (player[0] + nbPiste + direction) % nbPiste;
                    player[1] = (player[1] + nbPiste + direction) % nbPiste;
                }
                break;

            case 2:
                for (int i = 0; i < len; i++)
                {
                    secretMap[i, player[0]] = sweat;
                    secretMap[i, player[1]] = sweat;
                    AutoPilot.backdoor(player[0], player[1]);
                    // The direction flips before each move, so the trail zigzags between two
                    // lanes.
                    direction *= -1;
                    player[0] = (player[0] + nbPiste + direction) % nbPiste;
                    player[1] = (player[1] + nbPiste + direction) % nbPiste;
                }
                break;

            case 3:
                // A single row of boosts spans every lane, and the players do not move.
                len = 1;
                for (int i = 0; i < len; i++)
                {
                    for (int lane = 0; lane < nbPiste; lane++)
                    {
                        secretMap[i, lane] = boost;
                    }
                    AutoPilot.backdoor(player[0], player[1]);
                }
                break;
        }

        return len;
    }

    private void horizontalSetPieceGen(int line)
    {
        int sp = GetRandomNumber(1, 4);
        // Picks which player's current lane gets the item; this runs before that row's move, so
        // the item sits on the queued path.
        int player = GetRandomNumber(0, 2);
        switch (sp)
        {
            case 1:
                secretMap[line, this.player[player]] = megaBonBon;
                break;

            case 2:
                secretMap[line, this.player[player]] = boost;
                break;

            case 3:
                secretMap[line, this.player[player]] = challenge;
                break;
        }
    }

    //Thread safe random
    public int GetRandomNumber(int min, int max)
    {
        // System.Random is not thread-safe, so every draw goes through this lock.
        lock (syncLock)
        { // synchronize
            return getrandom.Next(min, max);
        }
    }
}
