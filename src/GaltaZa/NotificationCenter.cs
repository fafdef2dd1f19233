using System.Collections.Generic;

namespace GaltaZa
{
    /// <summary>
    /// Messages by key between parts that do not know each other. A key is any value, in practice
    /// an enum value (ViewType, ViewStatus, SellStatus, MachineStatus); values of different enums
    /// are different keys even when their numbers match.
    /// </summary>
    public class NotificationCenter
    {
        private static NotificationCenter _dispatcher;

        private Dictionary<object, List<NotifyCallBack>> _notifyDic;

        private NotificationCenter()
        {
            _notifyDic = new Dictionary<object, List<NotifyCallBack>>();
        }

        public static NotificationCenter Dispatcher()
        {
            if (_dispatcher == null)
            {
                _dispatcher = new NotificationCenter();
            }
            return _dispatcher;
        }

        /// <summary>
        /// A callback already registered under the key is not added twice.
        /// </summary>
        public void Register(object key, NotifyCallBack callBack)
        {
            List<NotifyCallBack> callBacks;
            if (!_notifyDic.TryGetValue(key, out callBacks))
            {
                callBacks = new List<NotifyCallBack>();
                _notifyDic.Add(key, callBacks);
            }
            if (!callBacks.Contains(callBack))
            {
                callBacks.Add(callBack);
            }
        }

        public void Remove(object key, NotifyCallBack callBack)
        {
            List<NotifyCallBack> callBacks;
            if (_notifyDic.TryGetValue(key, out callBacks))
            {
                callBacks.Remove(callBack);
            }
        }

        /// <summary>
        /// Calls every callback registered under the key, in the order they were registered. The
        /// callbacks registered when the message is sent are the ones called, even if one of them
        /// registers or removes others.
        /// </summary>
        public void Send(object key, object sender, object parameter = null)
        {
            List<NotifyCallBack> callBacks;
            if (!_notifyDic.TryGetValue(key, out callBacks))
            {
                return;
            }
            foreach (NotifyCallBack callBack in callBacks.ToArray())
            {
                callBack(sender, parameter);
            }
        }
    }
}
