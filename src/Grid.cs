/*
 * Keeps a lenX by lenY integer map of cell codes matching CellType values. Start must run first to
 * allocate and zero the map. SetValueFromXML then fills it from level nodes, and CopyGrid and
 * ShowGridDebug read from it.
 */
using UnityEngine;
using System.Xml;

public class Grid 
{
    public enum CellType
    {
        Empty = 0,
        Player = 1,
        /// <summary>
        /// Values after Player count up by one, so Enemy1 is 2 and Rubble is 10.
        /// </summary>
        Enemy1,
        Enemy2,
        Enemy3,
        Enemy4,
        Enemy5,
        Monster,
        Whirl,
        Island,
        Rubble,
    }

    public int[,] myGrid ;

    public int lenX = 10;

    public int lenY = 10;
   // Use this for initialization

    public void Start () 
    {
        myGrid = new int[lenX,lenY];

        ClearGrid();
    }

    private void ClearGrid()
    {
        for(int x = 0;x < lenX; ++x)
        {
            for(int y = 0;y < lenY; ++y)
            {
                myGrid[x,y] = 0;

            }
        }
    }
    private void SetValue(int x,int y,int value)
    {
        // Out-of-range coordinates are ignored without an error.
        if (x >= lenX || x < 0)
            return;
        if (y >= lenY || y < 0)
            return;

        myGrid[x,y] = value;
    }
    public void SetValueFromXML(XmlDocument m_xmlDoc)
    {
        XmlNodeList rootNode = m_xmlDoc.GetElementsByTagName("level");

        // Without a level element, the grid is left unchanged.
        if(rootNode.Count <= 0)
            return;

        XmlNodeList subNodes = m_xmlDoc.GetElementsByTagName("node");

        for(int i = 0;i < subNodes.Count; i++)
        {
            // Each node needs integer posx, posy and type attributes; a missing or non-numeric one
            // throws.
            int x = int.Parse( subNodes[i].Attributes["posx"].Value );
            int y = int.Parse( subNodes[i].Attributes["posy"].Value ); 
            int iType = int.Parse(subNodes[i].Attributes["type"].Value);

            SetValue(x,y,iType);
        }
    }
    public void ShowGridDebug(int[,] grid1 = null)
    {
        if(grid1 == null)
        {
            grid1 = myGrid;
        }

        string strInfo = string.Empty;

        Debug.Log("++++++++++++SHOW GRID DEBUG++++++++++++");

        // Each logged line is one x index and lists its y values.
        for(int i = 0;i < lenX ; i++)
        {
           strInfo = string.Empty;
            
           for(int j = 0;j < lenY ;j++)
            {
                strInfo = strInfo + " " +  grid1[i,j];
            }
            
            Debug.Log(strInfo);

        }

        Debug.Log("-----------------------------");
    }
    public int[,] CopyGrid(int[,] copyGrid)
    {
        // Callers must use the returned array, since the argument is replaced with a new one.
        copyGrid = new int[lenX,lenY];
        for(int x = 0;x < lenX; ++x)
        {
            for(int y = 0;y < lenY; ++y)
            {
                copyGrid[x,y] = myGrid[x,y];
                
            }
        }
        return copyGrid;
    }
}
