/*
 * Builds a tile map: it fills a list with interior grid coordinates, then drains it in order,
 * placing a random tile prefab at each point under the scene object named 云外村.
 */
using System.Collections.Generic;
using UnityEngine;

public class mapcreate : MonoBehaviour
{
    public GameObject[] mapgrid;

    private List<Vector3> gridPosition = new List<Vector3>();

    private void Awake()
    {

    }

    private void InitiaLiseList(int columns, int rows)   //初始化地图，决定其大小
    {
        gridPosition.Clear();
        // Starting at 1 and stopping before the last index leaves a one-cell border, so a 10×10
        // call yields 8×8 = 64 positions.
        for (int x = 1; x < columns - 1; x++)
        {
            for (int y = 1; y < rows - 1; y++)
            {
                gridPosition.Add(new Vector3(x, y, 0f));
            }
        }
        Debug.Log("地图位置储存完毕。");
    }
    /// <summary>
    /// Removes the chosen entry so no position is returned twice.
    /// </summary>
    private Vector3 RandomPosition()     //随机提取地图块
    {
        int randomIndex = Random.Range(0, gridPosition.Count);
        Vector3 randompostion = gridPosition[randomIndex];
        gridPosition.RemoveAt(randomIndex);
        return randompostion;
    }
    private Vector3 OrderPosition()     //按顺序提取地图块
    {
        Vector3 orderposition = gridPosition[0];
        gridPosition.RemoveAt(0);
        return orderposition;
    }
    private void instantemap()
    {
        InitiaLiseList(10, 10);
        while (gridPosition.Count > 0)
        {
            int index = Random.Range(0, mapgrid.Length);
            var obj = mapgrid[index];
            var temp = Instantiate(obj, OrderPosition(), Quaternion.identity);
            temp.transform.parent = GameObject.Find("云外村").transform;
        }
        Debug.Log("地图实例化完毕。");
    }

}
