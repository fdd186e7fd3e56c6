/*
 * Nine block kinds valued 1 to 9, in three groups of three.
 */
using UnityEngine;

public enum BlockType
{
    Block1_1 = 1,
    Block1_2 = 2,
    Block1_3 = 3,

    Block2_1 = 4,
    Block2_2 = 5,
    Block2_3 = 6,

    Block3_1 = 7,
    Block3_2 = 8,
    Block3_3 = 9,
}
