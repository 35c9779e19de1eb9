/*
 * Grid values that the joystick compares with: the ladder, as placed at the mine's entrance, and
 * a dug-out cell.
 */
public enum Value
{
    LADDER = 9,
    AIR = 11
}
