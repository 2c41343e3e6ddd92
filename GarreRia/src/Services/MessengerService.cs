/*
 * Publishes messages through the MvvmCross messenger passed to the constructor. URL-scheme
 * messages are stored in CacheMessage before they are published, so the latest one stays readable
 * there. The logout request is published without being cached.
 */
using GarreRia.Messages;
using GarreRia.Methods;
using GarreRia.Models;
using MvvmCross.Plugins.Messenger;

namespace GarreRia.Services
{
	public class MessengerService : IMessengerService
	{
		readonly IMvxMessenger _Messenger;
		UrlSchemeMessage _CahceMessage;

		public MessengerService(IMvxMessenger messenger)
		{
			_Messenger = messenger;
		}

		public UrlSchemeMessage CacheMessage
		{
			get
			{
				return _CahceMessage;
			}
			set
			{
				_CahceMessage = value;
			}
		}

		public void PublishUrlSchemeMessage(string token, string memberName)
		{
			// This replaces any earlier cached message; the sender is this service.
			_CahceMessage = new UrlSchemeMessage(this) { Token = token, MemberName = memberName };
			_Messenger.Publish(_CahceMessage);
		}

		public void PublishRequestLoginOut()
		{
			// The message is a new LocationMessage on every call and is not stored.
			_Messenger.Publish(new LocationMessage(this) { MessageType = MessageEnum.REQUEST_LOGOUT });
		}
	}
}
