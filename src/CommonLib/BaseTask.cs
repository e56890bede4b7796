/*
 * Base for hand-driven tasks: empty init and update hooks, and DoBack returns false.
 */
using UnityEngine;

namespace CommonLib {
    public class BaseTask : MonoBehaviour {
        public virtual void DoInit () {
        }
        public virtual void DoUpdate () {
        }
        public virtual bool DoBack () {
            return false;
        }
    }
}
