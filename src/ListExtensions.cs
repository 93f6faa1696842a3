/*
 * Uses index 0 as the top of a stack: Push inserts there, Peek reads it, and Pop reads it, then
 * removes it and shifts the rest down.
 */
using System.Collections.Generic;
using UnityEngine;

//リストを拡張するクラス
public static class ListExtensions
{
    //リストに Pop メソッドを追加する
    public static T Pop<T>(this IList<T> self)
    {
        T item = self[0];
        self.RemoveAt(0);
        return item;
    }
    //リストに Push メソッドを追加する
    public static void Push<T>(this IList<T> self, T item)
    {
        self.Insert(0, item);
    }
    //リストに Peek メソッドを追加する
    public static T Peek<T>(this IList<T> self)
    {
        return self[0];
    }

    public static T GetRandom<T>(this List<T> list)
    {

        // An empty list is logged, yet list[0] is still read and throws.
        if (list.Count == 0)
        {
            Debug.LogError("list is emtpy");
        }

        return list[Random.Range(0, list.Count)];
    }
}
