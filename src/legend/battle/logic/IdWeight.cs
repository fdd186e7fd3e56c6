/*
 * A plain value struct holding an id with start and end numbers; it is copied whenever it is
 * assigned or passed.
 */
using UnityEngine;
using g.txt;

namespace legend.battle.logic
{
    public struct IdWeight
    {
        public int id;
        public int startNum;
        public int endNum;
    }
}
