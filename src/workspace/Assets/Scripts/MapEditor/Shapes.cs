/*
 * Serializable shapes that describe a region's outline: the base stores an index, a type tag and a
 * centre, and each subclass adds its own size fields.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace MapEditor
{
    [Serializable]
    [ExecuteInEditMode]
    public abstract class Shape
    {
        public int shapeIndex;
        public REGION_SHAPE_TYPE shapeType;
        public Vector3 center = new Vector3();
    }

    [Serializable]
    public class Circle : Shape
    {
        public float radius = 5;
        public float height = 1f;

        /// <summary>
        /// Sets the type tag so a Circle reports its own kind.
        /// </summary>
        public Circle()
        {
            shapeType = MapEditor.REGION_SHAPE_TYPE.Circle;
        }
    }

    [Serializable]
    //多边形区域类
    public class Polygon : Shape
    {
        /// <summary>
        /// Static, so both maps are shared by every Polygon instead of being kept per shape.
        /// </summary>
        private static Dictionary<int, Vector3> PolygonVerticesDict;
        private static Dictionary<Vector3, int> InversePolygonVerticesDict;

        private List<Vector3> vertices;

        private int selectedIndex;

        public Polygon()
        {
            // The default outline is a 5 by 5 square on the y = 0 plane, spanning x from 5 to 10
            // and z from 0 to 5.
            List<Vector3> vert = new List<Vector3>();
            vert.Add(new Vector3(5, 0, 0));
            vert.Add(new Vector3(10, 0, 0));
            vert.Add(new Vector3(10, 0, 5));
            vert.Add(new Vector3(5, 0, 5));

            vertices = vert;
        }
    }

    [Serializable]
    public class Rect : Shape
    {
        public float length = 5f;
        public float width = 5f;
        public float height = 1f;
    }
}
