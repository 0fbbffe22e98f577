// Stand-in for PlayNANOO's EventHandler and PlayNANOODelegate: the callbacks that receive the server's answers.
using System.Collections.Generic;
using UnityEngine;

namespace PlayNANOO
{
    public delegate void PlayNANOODelegate(Dictionary<string, object> dic);

    /// <summary>
    /// Set the call's delegate before the call; the answer goes to the one set at call time.
    /// </summary>
    public class EventHandler : MonoBehaviour
    {
        public PlayNANOODelegate OnStorageDelegate;
        public PlayNANOODelegate OnPostboxDelegate;
        public PlayNANOODelegate OnRankingDelegate;
        public PlayNANOODelegate OnForumDelegate;
    }
}
