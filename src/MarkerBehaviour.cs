/*
 * Defines a marker-type trackable that stores a serialized marker ID, reports its size from the
 * transform's x and y scale, and forces a uniform scale when any scale axis changes.
 */
using UnityEngine;


/// <summary>
/// A trackable behaviour for markers
/// </summary>
public class MarkerBehaviour : TrackableBehaviour
{
    #region SERIALIZED_MEMBERS

    /// <summary>
    /// Defaults to -1 until a value is assigned through MarkerID.
    /// </summary>
    [SerializeField] [HideInInspector] private int mMarkerID = -1;

    #endregion // SERIALIZED_MEMBERS

    #region CONSTRUCTION

    public MarkerBehaviour()
    {
        // The trackable type is set in the constructor, so every instance reports MARKER.
        mTrackableType = TrackableType.MARKER;
    }

    #endregion // CONSTRUCTION

    #region PROPERTIES

    public int MarkerID  { get { return mMarkerID; }  set { mMarkerID = value; } }

    #endregion // PROPERTIES

    #region PUBLIC_METHODS

    public Vector2 GetSize()
    {
        return new Vector2(transform.localScale.x, transform.localScale.y);
    }

    public override bool CorrectScale()
    {
        var scaleCorrected = false;

        // Check if the scale changed by component
        for (var i = 0; i < 3; i++)
        {
            if (transform.localScale[i] != mPreviousScale[i])
            {
                // Only the first changed axis is used, and it is copied to all three. For example,
                // if the previous scale was (1,1,1) and it is now (2,1,1), axis 0 differs, the
                // scale becomes (2,2,2) and that value is stored, and the method returns true.
                transform.localScale = new Vector3(transform.localScale[i],
                                                   transform.localScale[i],
                                                   transform.localScale[i]);
                mPreviousScale = transform.localScale;

                scaleCorrected = true;
                break;
            }
        }

        return scaleCorrected;
    }

    #endregion // PUBLIC_METHODS
}
