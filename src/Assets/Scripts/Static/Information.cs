/*
 * Declares Information in dradevan.Tools as a class with no members.
 */
using UnityEngine;

namespace dradevan.Tools
{
    public class Information
    {
    }
}
