/*
 * Shuffle swaps each index with a random index anywhere in the array, in place, and returns that
 * array; GetRandom picks one element with Random.Range, whose int upper bound is exclusive.
 */
using UnityEngine;

//配列を拡張するクラス
public static class ArrayExtensions
{

    //配列に Suffle メソッドを追加する
    public static T[] Shuffle<T>(this T[] list)
    {
        for (int i = 0; i < list.Length; i++)
        {
            T tmp = list[i];
            int rand = Random.Range(0, list.Length);
            list[i] = list[rand];
            list[rand] = tmp;
        }
        return list;
    }
    //配列に GetRandom メソッドを追加する
    public static T GetRandom<T>(this T[] self)
    {
        return self[Random.Range(0, self.Length)];
    }
}
