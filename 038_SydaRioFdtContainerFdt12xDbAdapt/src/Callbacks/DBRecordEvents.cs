/*
 * Holds three handler lists for one database record (locked, unlocked and data changed) and raises
 * them when asked. Subscribers attach through the public events. Whatever code performs the lock,
 * unlock or change then calls the matching On method, which does nothing when no handler is
 * attached. Deriving from MarshalByRefObject lets callers in another application domain reach this
 * same instance by reference rather than a copy, so handlers they register are raised here.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter.Callbacks {
  [SuppressMessage("Microsoft.Interoperability", "CA1408:DoNotUseAutoDualClassInterfaceType", Justification = "Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
  public class DBRecordEvents : MarshalByRefObject {
    /// <summary>
    /// Backing delegate for Locked. It is null until the first handler is added and null again once
    /// the last one is removed.
    /// </summary>
    private LockEventHandler m_lockedEvent;
    private LockEventHandler m_unlockedEvent;
    /// <summary>
    /// Backing delegate for DataChanged, which passes the changed-data and change-info strings
    /// through unchanged.
    /// </summary>
    private DataChangedEventHandler m_dataChangedEvent;

    public DBRecordEvents() {
      m_lockedEvent = null;
      m_unlockedEvent = null;
      m_dataChangedEvent = null;
    }

    /// <summary>
    /// The explicit accessors route subscriptions straight into the private field, so OnLocked
    /// raises exactly the handlers added here.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
    public event LockEventHandler Locked {
      add {
        m_lockedEvent += value;
      }
      remove {
        m_lockedEvent -= value;
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
    public event LockEventHandler Unlocked {
      add {
        m_unlockedEvent += value;
      }
      remove {
        m_unlockedEvent -= value;
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
    public event DataChangedEventHandler DataChanged {
      add {
        m_dataChangedEvent += value;
      }
      remove {
        m_dataChangedEvent -= value;
      }
    }

    /// <summary>
    /// Handler signature shared by Locked and Unlocked: the sender plus the user information of the
    /// lock change.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
    public delegate void LockEventHandler(object sender, OEMFDTContainer.Runtime.UserInformation userInfo);
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
    public delegate void DataChangedEventHandler(object sender, OEMFDTContainer.Runtime.UserInformation userInfo, string changedData, string changeInfo);
  
    /// <summary>
    /// Raises Locked only if a handler is attached. A handler that throws stops the rest of the
    /// multicast list, and the exception reaches the caller of OnLocked.
    /// </summary>
    public void OnLocked(object sender, OEMFDTContainer.Runtime.UserInformation userInfo) {
      if (m_lockedEvent != null) {
        m_lockedEvent.Invoke(sender, userInfo);
      }
    }

    public void OnUnlocked(object sender, OEMFDTContainer.Runtime.UserInformation userInfo) {
      if (m_unlockedEvent != null) {
        m_unlockedEvent.Invoke(sender, userInfo);
      }
    }

    /// <summary>
    /// Forwards all four arguments as given; null strings are not checked here.
    /// </summary>
    public void OnDataChanged(object sender, OEMFDTContainer.Runtime.UserInformation userInfo, string changedData, string changeInfo) {
      if (m_dataChangedEvent != null) {
        m_dataChangedEvent.Invoke(sender, userInfo, changedData, changeInfo);
      }
    }
  }
}
