/*
 * Models a camera command as either a pan/tilt move or a zoom, with shared ready-made instances
 * for the six basic commands.
 */
using UC.Model.Sytazo;

namespace Byod.Models;

public abstract record CameraControlInfo
{
    /// <summary>
    /// Records compare by value, so a new MoveCameraControlInfo(MoveMode.Up) equals TiltUp.
    /// </summary>
    public static readonly MoveCameraControlInfo TiltUp = new(MoveMode.Up);
    public static readonly MoveCameraControlInfo TiltDown = new(MoveMode.Down);
    public static readonly MoveCameraControlInfo PanLeft = new(MoveMode.Left);
    public static readonly MoveCameraControlInfo PanRight = new(MoveMode.Right);
    public static readonly ZoomCameraControlInfo ZoomIn = new(ZoomMode.In);
    public static readonly ZoomCameraControlInfo ZoomOut = new(ZoomMode.Out);
}

public record MoveCameraControlInfo(MoveMode MoveMode) : CameraControlInfo;

public record ZoomCameraControlInfo(ZoomMode ZoomMode) : CameraControlInfo;
