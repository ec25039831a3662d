/*
 * Declares an empty abstract base class with no members of its own.
 */
using System.Security.Cryptography;
using JetBrains.Annotations;

namespace West
{
    public abstract class FileOpsBase
    {
    }
}
