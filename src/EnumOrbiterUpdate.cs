/// <summary>
/// Lists the three Unity frame callbacks, Update, LateUpdate and FixedUpdate, as choices.
/// </summary>
public enum EnumOrbiterUpdate
{
  Update,
  LateUpdate,
  FixedUpdate,
}
