/*
 * Indexes the RegionViewer components on this object's direct children by function type, and hands
 * out region IDs for each type. Reset rebuilds the index from the children, counts them in
 * regionNum and renumbers IDs. Awake runs Reset, and Update runs it again whenever regionNum
 * differs from the child count. GetNextRegionID and CreateRegionViewer run it through
 * CheckIfNeedInit while the dictionary is still null. CreateRegionViewer registers its new child
 * itself and raises regionNum, so the next Update sees matching counts and keeps the index.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Linq;

namespace MapEditor
{
    [ExecuteInEditMode]
    public class RegionGroup : MonoBehaviour
    {
        /// <summary>
        /// After Reset, holds one list for every REGION_FUNCTION_TYPE value, so indexing by any
        /// value of the enum finds a list.
        /// </summary>
        private Dictionary<REGION_FUNCTION_TYPE, List<RegionViewer>> viewerDict;

        /// <summary>
        /// Number of viewers registered across all lists; Update compares it with the child count
        /// to detect added or removed children.
        /// </summary>
        private int regionNum;

        public List<RegionViewer> Viewers
        {
            get
            {
                // The capacity only sizes the list; entries come out grouped by function type, in
                // the dictionary's enumeration order.
                List<RegionViewer> viewers = new List<RegionViewer>(regionNum);
                foreach(List<RegionViewer> chunk in viewerDict.Values)
                {
                    viewers.AddRange(chunk);
                }
                return viewers;
            }
        }

        /// <summary>
        /// Scans every list and returns a new list, which is empty when nothing matches.
        /// </summary>
        public List<RegionViewer> GetViewerWithShapeType(REGION_SHAPE_TYPE type)
        {
            List<RegionViewer> result = new List<RegionViewer>();
            foreach (List<RegionViewer> viewers in viewerDict.Values)
            {
                foreach (RegionViewer viewer in viewers)
                {
                    if (viewer.shapeType == type)
                    {
                        result.Add(viewer);
                    }
                }
            }
            return result;
        }

        public List<RegionViewer> GetViewerWithFunctionType(REGION_FUNCTION_TYPE type)
        {
            // Returns the stored list itself, so changes a caller makes to it alter the index.
            return viewerDict[type];
        }

        /// <summary>
        /// Returns one above the highest ID in use, not the first gap: IDs 1, 2, 5 give 6, and an
        /// empty list gives 1.
        /// </summary>
        public int GetNextRegionID(REGION_FUNCTION_TYPE type)
        {
            CheckIfNeedInit();

            int maxID = 0;
            foreach (RegionViewer viewer in viewerDict[type])
            {
                if (maxID < viewer.regionID)
                    maxID = viewer.regionID;
            }

            return maxID + 1;
        }

        public RegionViewer CreateRegionViewer(Vector3 position, REGION_FUNCTION_TYPE type)
        {
            CheckIfNeedInit();

            GameObject regionObject = new GameObject("New Region");
            regionObject.transform.position = position;
            regionObject.transform.parent = this.transform;
            RegionViewer viewer = regionObject.AddComponent<RegionViewer>();
            // The ID is set before UpdateGameObjectName because the name embeds both type and ID.
            viewer.regionID = GetNextRegionID(type);
            viewer.regionType = type;

            viewer.UpdateGameObjectName();

            viewerDict[type].Add(viewer);
            // Keeps regionNum equal to childCount so the next Update does not rebuild the index.
            ++regionNum;

            return viewer;
        }

        /// <summary>
        /// 若有Region删除时，RegenRegionID
        /// </summary>
        private void RegenerateRegionID()
        {
            foreach (REGION_FUNCTION_TYPE type in Enum.GetValues(typeof(REGION_FUNCTION_TYPE)))
            {
                List<RegionViewer> viewers = viewerDict[type];

                // Skips types already numbered 1..n, judged by the last entry alone: IDs 1, 2, 3
                // are kept, while after deleting ID 2 the count 2 differs from the last ID 3, and
                // the remaining two become 1 and 2.
                if (viewers.Count < 1 || viewers.Count == viewers.Last().regionID)
                    continue;

                int newRegionID = 1;
                foreach(RegionViewer viewer in viewers)
                {
                    viewer.regionID = newRegionID;
                    viewer.UpdateGameObjectName();

                    ++newRegionID;
                }
            }
        }

        /// <summary>
        /// Unity also calls Reset when the component is reset in the editor.
        /// </summary>
        public void Reset()
        {
            regionNum = 0;

            // An existing dictionary keeps its list objects and only clears them, so lists
            // returned earlier are refilled rather than replaced.
            if (viewerDict == null)
            {
                viewerDict = new Dictionary<REGION_FUNCTION_TYPE, List<RegionViewer>>();
                foreach (REGION_FUNCTION_TYPE type in Enum.GetValues(typeof(REGION_FUNCTION_TYPE)))
                {
                    viewerDict.Add(type, new List<RegionViewer>());
                }
            }
            else
            {
                foreach (REGION_FUNCTION_TYPE type in Enum.GetValues(typeof(REGION_FUNCTION_TYPE)))
                {
                    viewerDict[type].Clear();
                }
            } 

            // Only direct children are visited, in hierarchy order, and that order sets the order
            // of renumbering.
            foreach (Transform child in this.gameObject.transform)
            {
                RegionViewer childViewer = child.gameObject.GetComponent<RegionViewer>();
                if (childViewer == null) continue;

                viewerDict[childViewer.regionType].Add(childViewer);
                ++regionNum;
            }

            RegenerateRegionID();
        }

        private void CheckIfNeedInit()
        {
            if (viewerDict == null)
                Reset();
        }

        private void Awake()
        {
            Reset();
        }

        private void Update()
        {
            if (regionNum != this.gameObject.transform.childCount)
                Reset();
        }
    }
}
