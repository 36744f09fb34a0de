/// <summary>
/// Pane of the bench game's table; registered in UIGameObjectsBase, nothing opens it.
/// </summary>
public class BenchGameMainPanel : UIBase {
}
