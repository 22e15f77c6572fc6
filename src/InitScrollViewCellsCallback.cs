/// <summary>Hands ReusingScrollView the prefab of its cells once it is loaded.</summary>
public delegate void InitScrollViewCellsCallback(UnityEngine.Object cellPrefab);
