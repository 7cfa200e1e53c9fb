/*
 * Three transaction actions with implicit values Insert 0, Delete 1 and Modify 2.
 */
namespace FIXOMS
{
public enum TransType{Insert,Delete,Modify};
}
