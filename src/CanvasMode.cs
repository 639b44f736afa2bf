/// <summary>
/// Three canvas modes. Overlay is zero, so it is the enum's default value.
/// </summary>
public enum CanvasMode
{
    Overlay,
    Camera,
    World
}
