namespace HeaderFixture.Walls
{
    public class Wall
    {
    }
}

namespace HeaderFixture.Rooms
{
    /// <summary>Uses a class of another namespace, in arrays of each kind.</summary>
    public class Room
    {
        public HeaderFixture.Walls.Wall[] Walls;
        public HeaderFixture.Walls.Wall[][] Tiles;
        public HeaderFixture.Walls.Wall[,] Grid;
    }
}
