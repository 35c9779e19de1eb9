/*
 * Grid values that the level, the joystick and the pickaxe name: the ladder, as placed at the
 * mine's entrance, and a dug-out cell.
 */
public enum Value
{
    LADDER = 9,
    AIR = 11
}
