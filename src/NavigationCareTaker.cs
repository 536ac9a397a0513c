/*
 * Keeps an ordered list of navigation mementos, newest last, with lookups and removal by item or
 * from the end.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NavigationCareTaker
{
    private List<NavigationMemento> mementoList = new List<NavigationMemento>();

    public void Add(NavigationMemento state){
        mementoList.Add(state);
    }

    public void Remove(NavigationMemento state){
        mementoList.Remove(state);
    }

    /// <summary>
    /// List.Remove drops the first equal entry, so if the last memento also appears earlier, that
    /// earlier copy is removed.
    /// </summary>
    public void RemoveLastItem(){
        
        mementoList.Remove(GetLastItem());
    }

    public NavigationMemento Get(int index){
        return mementoList[index];
    }
    public NavigationMemento GetFirstItem(){
        return mementoList.First();
    }

    public NavigationMemento GetLastItem()
    {
        return mementoList.Last();
    }

    public NavigationMemento GetPreviousFromLastItem()
    {
        var lastItem = GetLastItem();

        // Returns the entry just before the first occurrence of the last memento, or null if that
        // is the front; an empty list makes Last throw.
        return mementoList.TakeWhile(item => item != lastItem).LastOrDefault();
    }

    public void Clear() {
        mementoList.Clear();
    }

    public void PrintAll(){
        foreach (NavigationMemento memento in mementoList) {
            Debug.Log("CareTaker.PrintAll: " + memento.GetState());
        }
    }
}
