/// <summary>
/// Lists three record scopes in order: Level, Game and Global.
/// </summary>
public enum EnumRecordScope
{
  Level,
  Game,
  Global,
}
