/*
 * Balance operations: increment, decrement, set, and a read delivered through a callback.
 */
using System;
using UnityEngine;

public interface ICurrencyManager
{
    void IncBalance(int amount);
    void DecBalance(int amount);
    void SetBalance(int newbalance);
    void GetBalance(Action<int> Callback);
}
