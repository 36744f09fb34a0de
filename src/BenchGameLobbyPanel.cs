/// <summary>
/// Pane of the bench game's lobby; registered in UIGameObjectsBase, nothing opens it.
/// </summary>
public class BenchGameLobbyPanel : UIBase {
}
