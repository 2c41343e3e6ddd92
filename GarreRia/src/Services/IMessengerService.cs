/*
 * Contract to publish logout-request and URL-scheme messages and to hold a cached message.
 */
using GarreRia.Messages;
using GarreRia.Methods;
namespace GarreRia.Services
{
  public interface IMessengerService
  {
	UrlSchemeMessage CacheMessage { set; get; }
    void PublishRequestLoginOut();
    void PublishUrlSchemeMessage(string token, string memberName);
  }
}
