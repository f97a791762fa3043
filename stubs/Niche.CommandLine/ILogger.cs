// Stand-in for Niche.CommandLine's ILogger, which no package registry serves;
// written from the calls that Document.Factory and vsgraph make.
namespace Niche.CommandLine
{
    public interface ILogger
    {
        void Action(string template, params object[] values);

        void Information(string template, params object[] values);

        void Detail(string template, params object[] values);

        void Debug(string template, params object[] values);
    }
}
