/*
 * Value type holding three public string login fields; each assignment copies the whole struct.
 */
namespace FIXOMS
{
public struct LoginStruct { public string BrokerID; public string ClientID; public string Password; }
}
