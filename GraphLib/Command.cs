/*
 * Two command contracts: execute returns a Hashtable, or a type T chosen by the implementer.
 */
using System.Collections;

namespace GraphLib
{
    public interface Command
    {
        Hashtable execute();
    }

    public interface Command<T>
    {
        T execute();
    }
}
