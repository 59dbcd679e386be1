/*
 * Exposes a static RequestReview call that performs no action.
 */
using UnityEngine;

public class NativeReviewRequest
{

    public static void RequestReview()
    {
    }

}
