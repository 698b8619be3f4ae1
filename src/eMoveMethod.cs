public enum eMoveMethod
{
    /// <summary>
    /// Only LeftRight is explicit; the rotations continue from 1 through 7 in declaration order.
    /// </summary>
    LeftRight               = 0, // 좌우
    UpDown,                      // 상하 
    CircularXY_Clockwise,        // XY회전(시계방향)
    CircularXY_CounterClockwise, // XY회전(반시계방향)
    CircularXZ_Clockwise,        // XZ회전(시계방향)
    CircularXZ_CounterClockwise, // XZ회전(반시계방향)
    CircularYZ_Clockwise,        // YZ회전(시계방향)
    CircularYZ_CounterClockwise, // YZ회전(반시계방향)
}
