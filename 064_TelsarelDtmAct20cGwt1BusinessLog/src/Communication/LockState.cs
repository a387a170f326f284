namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.Communication
{
  /// <summary>
  /// Lock ownership as seen from this instance; Unknown is the default value.
  /// </summary>
  enum LockState
  {
    /// <summary>
    ///  state unknown.
    /// </summary>
    Unknown = 0,
    /// <summary>
    /// Device is not locked.
    /// </summary>
    Unlocked = 1,

    /// <summary>
    /// Device is locked, but not by me.
    /// </summary>
    LockedBySomeoneElse = 2,

    /// <summary>
    /// Device is locked by me.
    /// </summary>
    HoldingLock = 3
  }
}
