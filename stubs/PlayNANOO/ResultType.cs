// Stand-in for PlayNANOO's ResultType: the "status" values of a server answer.
namespace PlayNANOO
{
    public class ResultType
    {
        public const string SUCCESS = "SUCCESS";
        public const string UPDATE = "UPDATE";
        public const string ERROR = "ERROR";
        public const string INTERNET = "INTERNET";
    }
}
