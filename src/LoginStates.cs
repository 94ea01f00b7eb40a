/*
 * Lists the screens of a login flow, from loading to a guest nag.
 */
using UnityEngine;

public enum LoginStates
{
  Loading,
  Login,
  NewAccount,
  RecoverPassword,
  NagGuest,
}
