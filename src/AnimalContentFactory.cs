/*
 * Holds a fixed set of sixteen Chinese text lines, built in the private constructor, and hands one
 * out at random on request; it keeps no other state.
 */
using UnityEngine;
using GaltaZa;

public class AnimalContentFactory: CommonSingleton<AnimalContentFactory>
{
    private string[] _contents;
    private AnimalContentFactory()
    {
        _contents = new string[]
        {
            "听朋友说这里的糖果不但很好吃而且价格很便宜呢,这次正好经过这里就进来看看啦",
            "听朋友说这里有家糖果店装修很好呢,专门赶过来看看呢",
            "上次来这家店,老板的服务态度很好,这次我又过来了",
            "女儿一直念叨着这家店的糖果,终于有空来给她买了呢",
            "过几天就是隔壁小花的生日了,之前听他说这家店的糖果很好吃,买点送给他~",
            "听说这家有很多口味的糖果呢,这次专门来看看~",
            "听说这家店会不断的推出新口味的糖果呢,看看有没有我喜欢的糖果",
            "听说这家店的老板长得可萌了,专门跑来看一看呢",
            "听说吃了这家店的糖果会交好运呢,最近正好霉运不断,买点糖果吃吃看",
            "诶,这家店看起来装修不错,看看卖的东西怎么样~",
            "诶,这家店看起来人这么多,卖的东西应该也不错吧,我也来买点带回去尝尝",
            "好久没有吃糖果了,听说这里有家店不错,买点尝尝",
            "吃了好多家糖果店的糖果了,最终还是这家店的糖果最好吃了",
            "还是这家店的糖果最符合我的口味,最喜欢这家店的糖果了",
            "这家店的糖果吃了这么久还是这么实惠呢",
            "女儿这次考试得了第一名呢,就买点她最喜欢的糖果作为奖励吧"
        };
    }

    public string GetRandomContent()
    {
        // Unity's integer Random.Range excludes the upper bound, so index runs from 0 to Length-1
        // and every line can be picked.
        int index = Random.Range(0, _contents.Length);
        return _contents[index];
    }
}
