/*
 * Declares ItemEnum, an empty class with no members.
 */
using dradevan.Tools;

namespace dradevan.Item
{
    public class ItemEnum
    {
    }
}
