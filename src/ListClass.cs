using System.Collections.Generic;

/// <summary>
/// The config lists that jsonChange fills. The lists start empty and are never null. General and
/// robot stay null until a config is read and a neighbour is chosen.
/// </summary>
public class ListClass
{
    public List<int> Appointment = new List<int>();
    public List<FruitReward> AppointmentRed = new List<FruitReward>();
    public General General;
    public List<Seed_Shop> Seed_Shop = new List<Seed_Shop>();
    public List<Level> Level = new List<Level>();
    public List<Props> Props = new List<Props>();
    public List<Robot> TenRobot = new List<Robot>();
    public Robot robot;
}
