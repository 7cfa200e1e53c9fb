/*
 * Internal enum of eight query kinds, valued zero to seven in declaration order.
 */
namespace FIXOMS
{
internal enum QueryType{qryCredit,qryRTPos,qryRTPosOne,qryM08,qryM03,qryM04Sum,qryM04All,qryM04};
}
