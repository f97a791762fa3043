/*
 * Declares a YamlVisitor subclass that adds nothing, so it acts exactly as its base.
 */
namespace Document.Factory.ActiveDirectory
{
    using YamlDotNet.RepresentationModel;

    public class ActiveDirectoryGroupBuilder : YamlVisitor
    {
    }
}
