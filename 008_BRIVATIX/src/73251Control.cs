namespace BRIVATIX
{
}
