/*
 * Message kinds carried by messenger messages. For example, MessengerService sends REQUEST_LOGOUT
 * inside a LocationMessage.
 */
namespace GarreRia.Messages
{
    public enum MessageEnum
    {
        LOGOUT_SUCCESS,
        REQUEST_LOGOUT,
        BIND_EMAIL_SUCCESS,
        UNBIND_EMAIL_SUCCESS,
        BIND_PHONE_SUCCESS,
        UNBIND_PHONE_SUCCESS,
        EDIT_USERINFO_SUCCESS,
        BIND_BANKCARD_SUCCESS,
		REFRESH_MAIN_BALANCE,
		FIND_PASSWORD_SUCCESS,
        SEND_MESSAGE_SUCCESS,
        UPDATE_TODAY_MENUITEMS,
        WILL_ENTER_FOREGROUND,
        REQUEST_LOGIN
    }
}
